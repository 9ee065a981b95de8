/*
 * Each frame checks for any collider from the layer mask within radius, and moves this object to
 * layer 10 if one is found, otherwise to layer 9.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class ProximityLayerSwitcher : MonoBehaviour
{
	 public int radius = 0;
	 public LayerMask layer = 0;
	private Transform trf;
	private Collider[] pointTarg;
	private GameObject vp;
	public virtual  void  Start (){
		trf = transform;
		vp = gameObject;
	}
	
	public virtual  void  Update (){
		pointTarg = Physics.OverlapSphere( trf.transform.position, radius, layer );
		if (pointTarg.Length > 0)
			vp.layer = 10;
		else
			vp.layer = 9;
	}
}
