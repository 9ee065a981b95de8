/*
 * Destroys its GameObject timeOut seconds after Awake, first detaching the children if
 * detachChildren is set so they stay in the scene.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class TimedObjectDestructor : MonoBehaviour
{
	 public float timeOut = 1.0f;
	 public bool detachChildren = false;
	
	public virtual  void  Awake (){
		Invoke ("DestroyNow", timeOut);
	}
	
	/// A function for destroying itself
	public virtual  void  DestroyNow (){
		if (this.detachChildren){
			transform.DetachChildren();
		}
        UnityEngine.Object.DestroyObject(gameObject);
	}
}
