/*
 * Enemy health: HP subtracts incoming damage, and the next Update that finds hp at or below zero
 * adds one kill and prise funds to the object tagged "cill", then destroys the enemy.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class HitPointEnemi : MonoBehaviour
{
	 public int hp = 0;
	 public int prise = 0;
	public virtual  void  Update (){
		if (hp <= 0){
			((Cill)GameObject.FindWithTag("cill").GetComponent(typeof(Cill))).cill = ((Cill)GameObject.FindWithTag("cill").GetComponent(typeof(Cill))).cill + 1;
			((Cill)GameObject.FindWithTag("cill").GetComponent(typeof(Cill))).Funds = ((Cill)GameObject.FindWithTag("cill").GetComponent(typeof(Cill))).Funds + prise;
			UnityEngine.Object.Destroy(gameObject);
		}
	}
	
	public virtual  void  HP ( int damage  ){
		hp -= damage;
	}
}
