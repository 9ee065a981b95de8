/*
 * Draws the first three stats strings as a single three-line label, so the array needs at least
 * three entries.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class Stats : MonoBehaviour
{
	 public string[] stats;
	 public GUISkin Skin;
	public virtual  void  OnGUI (){
		GUI.skin = Skin;
		GUI.Label( new Rect( 0,0,Screen.width,Screen.width),  stats[0]+"\n"+stats[1]+"\n"+stats[2]); 
	}
}
