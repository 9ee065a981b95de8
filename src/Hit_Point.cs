/*
 * Player health: the starting hp is taken as the maximum, Update derives the bar from it, and hp
 * at or below zero loads the "menu" scene.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class Hit_Point : MonoBehaviour
{
	 public float hp = 0; 
	private float MaxHp;
	 public Texture HpF;
	 public Texture HpG;
	 public Texture HpE;
	 public Texture HpR;
	private float barWidth;
	private float procent;
	public virtual  void  Start (){
		MaxHp = hp;
	}
	
	public virtual  void  Update (){
		// procent is hp as a share of MaxHp out of 100; e.g. 120 of 200 gives 60 and a bar 60% as
		// wide as the Screen.width/2.5 background.
		procent = hp/(MaxHp/100); 
		barWidth = Screen.width/2.5f/100*procent; 
		if(hp <= 0){
			Application.LoadLevel("menu");
		}
	}
	
	public virtual  void  TakeDamage ( int damage  ){
		hp -= damage;
	}
	
	public virtual  void  OnGUI (){
		GUI.DrawTexture( new Rect( 0, 0, Screen.width/2.5f, Screen.height / 6 ), HpF); 
		// Bands: 74 and above uses HpG, between 44 and 74 uses HpE, 44 and below uses HpR.
		if (procent >= 74){
			GUI.DrawTexture( new Rect( 0, 0, barWidth, Screen.height / 6 ), HpG);
		}
		if (procent < 74 && procent > 44){
			GUI.DrawTexture( new Rect( 0, 0, barWidth, Screen.height / 6 ), HpE);
		}
		if (procent <= 44){
			GUI.DrawTexture( new Rect( 0, 0, barWidth, Screen.height / 6 ), HpR);
		}
	}
}
