using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class MGFire : MonoBehaviour
{
	 public GameObject mf;
	 public GameObject bb;
	 public Transform ft;
	private float x;
	private float y;
	 public float reload = 0f;
	private float timeFire = 0;
	 public Texture2D textureGui;
	 public GUISkin sk;
	public virtual  void  Start (){
		// Same position as Fire2Gan's button, so only one of the two is expected per tank.
		x = Screen.width - (Screen.height / 6 + Screen.height / 5);
		y = (Screen.height / 3.7f) - (Screen.height / 6);
	}
	
	public virtual  void  OnGUI (){
		GUI.skin = sk;
		// Drawn only; input comes from the raw touch test.
		GUI.Button( new Rect( Screen.width - (Screen.height / 6f + Screen.height / 5.0f), Screen.height - Screen.height / 3.7f,Screen.height / 6f, Screen.height / 6f ), textureGui); 
		if ( Input.touchCount != 0 ){ //если произошли какие-либо касания
			// One touch can cause at most one shot per reload, because the timer gates Fire.
			for (int i = 0; i < Input.touchCount; ++i) { //перебираем все касания
				var t = Input.GetTouch(i).position; //сохраняем информоцию о них
				if (t.x > x && t.x < x + Screen.height/6 && t.y > y && t.y < y + Screen.height/6){ //нажатие на кнопку
					Fire(); //вызов функции выстрела
				}
			}
		}
	}
	
	public virtual  void  Fire (){
		if (Time.time > timeFire){ //если выполнено условие перезарядки
			Instantiate( mf, ft.position, ft.rotation);
			Instantiate( bb, ft.position, ft.rotation);
			// The next shot is allowed once Time.time passes this value.
			timeFire = Time.time + reload; //установка времени для последующего выстрела 
		}
	}
}
