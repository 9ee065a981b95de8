/*
 * Keeps the kill count and funds for a match and shows each as an icon with a number under it.
 * HitPointEnemi raises both fields when an enemy dies, and Update writes them to PlayerPrefs once
 * they pass the stored values.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class Cill : MonoBehaviour
{
	 public int cill = 0;
	 public int Funds = 0;
	private int fM;
	 public Texture text;
	 public Texture text2;
	 public GUISkin sk;
	private int cillMax;
	public virtual  void  Start (){
		fM = PlayerPrefs.GetInt("finanse");
		Funds = PlayerPrefs.GetInt("finanse");
		cillMax = PlayerPrefs.GetInt("records");
	}
	
	/// <summary>
	/// Saves only increases: "records" is written once cill passes it, and "finanse" only when
	/// Funds exceeds the amount loaded at start or last saved.
	/// </summary>
	public virtual  void  Update (){
		if (cill > cillMax)
		{
			PlayerPrefs.SetInt("records",cill);
			cillMax = PlayerPrefs.GetInt("records");
		}
		if (Funds > fM)
		{
			PlayerPrefs.SetInt("finanse",Funds);
			fM = PlayerPrefs.GetInt("finanse");
		}
	}
	
	public virtual  void  OnGUI (){
		GUI.skin = sk;
		GUI.DrawTexture( new Rect( 0, Screen.height/7, Screen.height/7, Screen.height/7 ), text);
		GUI.Label( new Rect( 0,Screen.height/8+Screen.height/6,Screen.height/5,Screen.height/6),  "   "+cill); 
		GUI.DrawTexture( new Rect( 0, Screen.height/6*2, Screen.height/7, Screen.height/7 ), text2);
		GUI.Label( new Rect( 0,Screen.height/8+Screen.height/3,Screen.height/5,Screen.height/6),  "   "+Funds); 
	}
}
