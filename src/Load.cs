/*
 * Loads "scene1" from Start, and draws a centred "loading...." label for any frame drawn before
 * the switch.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class Load : MonoBehaviour
{
	 public GUISkin sk;
	public virtual  void  Start (){
		Application.LoadLevel("scene1");
	}
	
	public virtual  void  OnGUI (){
		GUI.skin = sk;
		GUI.Label( new Rect( Screen.width/2-Screen.width/8,Screen.height/2-Screen.height/12,Screen.width/3,Screen.height/6),"loading...."); 
	}
}
