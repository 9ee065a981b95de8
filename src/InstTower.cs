/*
 * Spawns the tower prefab whose index the shop saved under the "nambe" PlayerPrefs key.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class InstTower : MonoBehaviour
{
	 public GameObject[] tower;
	public virtual  void  Start (){
		Instantiate(tower[PlayerPrefs.GetInt("nambe")],transform.position,transform.rotation);
	}
}
