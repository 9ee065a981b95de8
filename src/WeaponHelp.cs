/*
 * Mine placement: an on-screen button, shown only when placement is off and the cooldown has
 * passed, turns placement on. The next mouse click on an object tagged "terrain" spawns
 * objectWeapon[0] there and starts a reload[0] cooldown.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class WeaponHelp : MonoBehaviour
{
	private Vector3 target;
	private float timerMine = 0;
	private float timerRocket = 0;
	 public Texture2D[] texture;
	 public GameObject[] objectWeapon;
	 public float[] reload;
	 public GUISkin sk;
	 public bool mine = false;
	public virtual  void  Update (){
        if (mine){
			Mine();
		}
	}
	
	public virtual  void  Mine (){
		if (Input.GetMouseButtonDown(0)){
			RaycastHit hit = new RaycastHit();
			var ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			// Clicks that miss or hit something not tagged "terrain" leave placement on, so the
			// player can click again.
			if (Physics.Raycast(ray, out hit)){
				if (hit.collider.gameObject.tag =="terrain"){
					target = hit.point;
					Instantiate( objectWeapon[0], target, objectWeapon[0].transform.rotation);
					mine = false;
					timerMine = Time.time + reload[0];
				}
			}
		}
	}
	
	public virtual  void  OnGUI (){
		GUI.skin = sk;
		if (mine == false && timerMine <= Time.time){
			if( GUI.Button( new Rect( Screen.width-Screen.width/8,Screen.height-Screen.width/8*3,Screen.width/8,Screen.width/8),  texture[1])){
				mine = true;
			}
		}
	}
}
