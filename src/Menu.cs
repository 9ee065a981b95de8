/*
 * Main menu drawn with IMGUI. Start reads the best kill count from the "records" key that Cill
 * writes, and OnGUI switches between four side-by-side buttons and a records view using
 * showRecords.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class Menu : MonoBehaviour
{
	private int records;
	private bool showRecords = false;
	 public GUISkin sk;
	public virtual  void  Start (){
		// Read only once, so a record saved during play shows only after the menu loads again.
		records = PlayerPrefs.GetInt("records");
	}
	
	public virtual  void  OnGUI (){
        GUI.skin = sk;
        // When showRecords is true the records view is shown; otherwise the four main buttons appear.
        if (showRecords){
			GUI.Button( new Rect( Screen.width/2-Screen.width/6, Screen.height/2-Screen.height/6,Screen.width/3,Screen.height/6),  "max. Kill:" + records); 
			if(GUI.Button( new Rect( Screen.width/2-Screen.width/6, Screen.height/2,Screen.width/3,Screen.height/6),  "Back")){   
				showRecords = false;
			}
		} 
		else{ 
			// Each main button is a quarter of screen width, placed at x 0, 1/4, 2/4 and 3/4, and
			// an eighth of screen height tall, centred vertically.
			if( GUI.Button( new Rect( 0,Screen.height/2-Screen.height/16,Screen.width/4,Screen.height/8),  "Start")){ 
				Application.LoadLevel("selest");
			}
			if( GUI.Button( new Rect( Screen.width/4,Screen.height/2-Screen.height/16,Screen.width/4,Screen.height/8),  "Records")){ 
				showRecords = true;
			} 
			if( GUI.Button( new Rect( Screen.width/4+Screen.width/4,Screen.height/2-Screen.height/16,Screen.width/4,Screen.height/8),  "Rate this game")){   
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.GalraTec.TankAttack");
			}
			if( GUI.Button( new Rect( Screen.width/4+Screen.width/2,Screen.height/2-Screen.height/16,Screen.width/4,Screen.height/8),  "Quit the game")){   
				Application.Quit();
			}
		}
	}
}
