/*
 * Shop page for one tower. It draws stat bars and the price, and lets the player buy the tower
 * with the PlayerPrefs "finanse" funds. Once the tower is bought it can be picked, which saves
 * nambe under "nambe" for InstTower and loads scene 2.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class ShopItem : MonoBehaviour
{
	 public Texture2D[] texture;
	 public int hitpoint = 0;
	 public int damage = 0;
	 public int speed = 0;
	 public int price = 0;
	 public int nambe = 0;
	private int finanse;
	 public GUISkin Skin;
	 public GUISkin PriceSkin;
	public virtual  void  Start (){
		finanse = PlayerPrefs.GetInt("finanse");
	}
	
	public virtual  void  OnGUI (){
		GUI.Label( new Rect( 0, 0,Screen.width/5,Screen.width/25), texture[0]); 
		// Each stat is a caption row followed by a row of texture[3] pips, one per point, each
		// Screen.width/25 wide; e.g. damage 3 draws three pips.
		for (int i = 0; (i < hitpoint); ++i) {
			GUI.Label( new Rect( Screen.width/25 * i, Screen.width/25,Screen.width/25,Screen.width/25), texture[3]); 
		}
		GUI.Label( new Rect( 0, Screen.width/25*2,Screen.width/5,Screen.width/20), texture[1]); 
		for (int i = 0; (i < damage); ++i) {
			GUI.Label( new Rect( Screen.width/25 * i, Screen.width/25*3,Screen.width/25,Screen.width/25), texture[3]); 
		}
		GUI.Label( new Rect( 0, Screen.width/25*4,Screen.width/5,Screen.width/20), texture[2]); 
		for (int i = 0; (i < speed); ++i) {
			GUI.Label( new Rect( Screen.width/25 * i, Screen.width/25*5,Screen.width/25,Screen.width/25), texture[3]); 
		}
		GUI.Label( new Rect( 0, Screen.width/25*6,Screen.width/5,Screen.width/20), texture[5]); 
		GUI.skin = PriceSkin;
		GUI.Label( new Rect( 0, Screen.width/25*7.5f,Screen.width/4,Screen.width/20), price + " $"); 
		GUI.skin = Skin;
		// Ownership is stored per item under this GameObject's name: 0 or unset shows the buy
		// button, any other value shows the select button.
		if (PlayerPrefs.GetInt(gameObject.name) == 0){
			if( GUI.Button( new Rect( Screen.width-Screen.width/8, Screen.height-Screen.width/8,Screen.width/8,Screen.width/8), texture[6])){ // покупка
				// Buying needs price at most the current funds; e.g. 500 funds and price 300 leave
				// 200, written back before the item is marked owned.
				if (price <= finanse){
					finanse -= price;
					PlayerPrefs.SetInt("finanse",finanse);
					PlayerPrefs.SetInt(gameObject.name,1);
				}
			}
		} 
		else{
			if( GUI.Button( new Rect( Screen.width-Screen.width/8, Screen.height-Screen.width/8,Screen.width/8,Screen.width/8), texture[7])){ // выбор      
				PlayerPrefs.SetInt("nambe",nambe);
				Application.LoadLevel(2);
			}
		}
		if( GUI.Button( new Rect( 0, Screen.height-Screen.width/8,Screen.width/8,Screen.width/8), texture[8])){
			Application.LoadLevel(0);
		}
		GUI.skin = Skin;
		GUI.DrawTexture( new Rect( Screen.width-Screen.width/10, 0,Screen.width/10,Screen.width/10), texture[4]); 
		GUI.Label( new Rect( Screen.width-Screen.width/5,0+Screen.width/10,Screen.width/5,Screen.width/6),  "   "+finanse); 
	}
}
