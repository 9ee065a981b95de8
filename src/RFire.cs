using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class RFire : MonoBehaviour
{
	 public GameObject rc;
	public Vector3 tg;
	 /// <summary>
	 /// Visible rocket models; each is hidden when fired and used as the launch point.
	 /// </summary>
	 public GameObject[] ft;
	 public Transform targetPoint;
	private int rcN = 0;
	 public float reload = 0f;
	private float timeFire = 0;
	 public Texture2D textureGui;
	 public GUISkin sk;
	private float x;
	private float y;
	public RFire() {
		x = Screen.width - Screen.height / 5.6f;
		y = Screen.height / 5;
	}
	
	public virtual  void  Start (){
		x = Screen.width - Screen.height / 5.6f;
		y = Screen.height / 5;
	}
	
	public virtual  void  Update (){
		// The rack reloads only once every rocket is spent and the reload time has passed after
		// the last shot.
		if (Time.time > timeFire && rcN >= ft.Length){ //если время перезарождения вышло 
			for (int i = 0; i < ft.Length; ++i) {
				ft[i].SetActive(true);
			}
			rcN = 0;
		}
	}
    public virtual  void  OnGUI () {
		GUI.skin = sk;
		// The touch box uses y = height/5 because it is the GUI top edge, height - (height/6 +
		// height/5), mirrored.
		GUI.Button( new Rect( Screen.width - Screen.height / 5.6f, Screen.height - (Screen.height / 6f + Screen.height / 5.0f),Screen.height / 6f, Screen.height / 6f ), textureGui);
		if ( Input.touchCount != 0 ){ //если произошли какие-либо касания
			for (int i = 0; i < Input.touchCount; ++i) { //перебираем все касания
				var t = Input.GetTouch(i).position; //сохраняем информоцию о них
				if (t.x > x && t.x < x + Screen.height/6 && t.y > y && t.y < y + Screen.height/6){ //нажатие на кнопку
					Fire(); //вызов функции выстрела
				}
			}
		}
	}
	
	public virtual  void  Fire (){
		Vector3 fwd = targetPoint.TransformDirection(Vector3.forward);
		RaycastHit hit = new RaycastHit();
		// On a miss, hit.point is zero, and Rocket treats a zero target as "aim at the Player".
		Physics.Raycast(targetPoint.position, fwd, out hit);
		tg = hit.point;
		// Each shot uses the next slot; once rcN reaches ft.Length nothing fires until Update
		// refills the rack.
		if ((Time.time > timeFire) && rcN < ft.Length){ //если выполнено условие перезарядки и если есть раректа для запуска
			GameObject instRc = null;
			instRc = ((GameObject)(Instantiate(rc, ft[rcN].transform.position,ft[rcN].transform.rotation)));
			((Rocket)instRc.GetComponent(typeof(Rocket))).target = tg;
			ft[rcN].SetActive(false); //отключаем ракету
			rcN++; //увеличиваем номер для следующей ракеты
			timeFire = Time.time + reload; //установка времени для последующего выстрела 
		}
	}
}
