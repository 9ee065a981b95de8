/*
 * Cannon fired from an on-screen button. Each shot spawns a muzzle flash and a projectile whose
 * Bullet damage is set from this component, ejects a shell rigidbody, and restarts the reload
 * timer.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class GanFire : MonoBehaviour
{
	 public int damage = 0;
	 public GameObject mf;
	 public GameObject bb;
	 public Transform ft;
	 public Rigidbody shell;
	 public Transform shellTransform;
	 public float reload = 0f;
	private float timeFire = 0;
	private float x;
	private float y;
	 public Texture2D textureGui;
	 public GUISkin sk;
	
	public GanFire() {
		x = Screen.width - Screen.height / 5.6f;
	}
	
	public virtual void Start (){
		x = Screen.width - Screen.height / 5.6f;
		y = 0;
	}
	public virtual void OnGUI (){
		GUI.skin = sk;
		// The button is hidden, not just disabled, while reloading, so it only reappears once
		// Time.time passes timeFire.
		if (Time.time > timeFire){
			if( GUI.Button( new Rect( Screen.width-Screen.width/8, Screen.height-Screen.width/8,Screen.width/8,Screen.width/8), textureGui)){//выстрел
				Fire();
			}
		}
			
	}
	
	public virtual  void  Fire (){
		if ((Time.time > timeFire)){ //если выполнено условие перезарядки
			Instantiate( mf, ft.position, ft.rotation);
			GameObject BB = null;
			BB= ((GameObject)(Instantiate( bb, ft.position, ft.rotation)) );
			((Bullet)BB.GetComponent(typeof(Bullet))).damage = damage;
			Rigidbody Shell = null;
			Shell= ((Rigidbody)(Instantiate( shell, shellTransform.position, shellTransform.rotation)) );
			Shell.velocity = shellTransform.TransformDirection(Vector3.right*5);
			timeFire = Time.time + reload; //установка времени для последующего выстрела 
		}
	}
}
