using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class Fire2Gan : MonoBehaviour
{
	 public GameObject MuzzleFlash;
	 public GameObject BulletPrefab;
	 public Transform FireTransform;
	 public Transform SecondFireTransform;
	private float x;
	private float y;
	 public float reload = 0f;
	private float timeFire = 0;
	private float timeFire2 = 0;
	 public Texture2D textureGui;
	 public GUISkin sk;
	public virtual  void  Start (){
		// Starting the second barrel half a reload behind makes the two barrels alternate instead
		// of firing together.
		timeFire2 = Time.time + reload / 2;
		// Touch hit box for the drawn button; touch coordinates start at the bottom left, GUI
		// coordinates at the top left.
		x = Screen.width - (Screen.height / 6 + Screen.height / 5);
		// This y is the GUI button's top edge, Screen.height - height/3.7, mirrored into touch
		// space.
		y = (Screen.height / 3.7f) - (Screen.height / 6);
	}
	
	public virtual  void  OnGUI (){
		GUI.skin = sk;
		// Drawn only; its click result is ignored, and firing comes from the touch check below.
		GUI.Button( new Rect( Screen.width - (Screen.height / 6f + Screen.height / 5.0f), Screen.height - Screen.height / 3.7f,Screen.height / 6f, Screen.height / 6f ), textureGui ); 
		if ( Input.touchCount != 0 ){ //если произошли какие-либо касания
			// Every touch inside the box calls both barrels, but reload timing still allows one
			// shot per barrel.
			for (int i = 0; i < Input.touchCount; ++i) { //перебираем все касания
				var t = Input.GetTouch(i).position; //сохраняем информоцию о них
				if (t.x > x && t.x < x + Screen.height/6 && t.y > y && t.y < y + Screen.height/6){ //нажатие на кнопку
					Fire(); //вызов функции выстрела
					Fire2();
				}
			}
		}
	}

	/// <summary>
	/// Each barrel keeps its own timer; a shot from the first barrel holds a ready second barrel
	/// half a reload behind, so the two alternate however long the button was left alone.
	/// </summary>
	public virtual  void  Fire (){
		if (Time.time > timeFire){ //если выполнено условие перезарядки
			Instantiate( MuzzleFlash, FireTransform.position, FireTransform.rotation);
			Instantiate( BulletPrefab, FireTransform.position, FireTransform.rotation);
			timeFire = Time.time + reload; //установка времени для последующего выстрела 
			if (Time.time > timeFire2) timeFire2 = Time.time + reload / 2;
		}
	}
	
	public virtual  void  Fire2 (){
		if (Time.time > timeFire2){ //если выполнено условие перезарядки
			Instantiate( MuzzleFlash, SecondFireTransform.position, SecondFireTransform.rotation);
			Instantiate( BulletPrefab, SecondFireTransform.position, SecondFireTransform.rotation);
			timeFire2 = Time.time + reload; //установка времени для последующего выстрела 
		}
	}
}
