/*
 * Spawns the lvlBild prefab at its own position and rotation, then removes itself.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class Lvl_Bild : MonoBehaviour
{
	 public GameObject lvlBild;
	public virtual  void  Start (){
		Instantiate(lvlBild,transform.position,transform.rotation);
		Destroy(gameObject);
	}
}
