/*
 * Homing rocket: it turns toward a target point each frame, damages anything with Hit_Point that
 * it hits, and is replaced by an explosion on any collision.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class Rocket : MonoBehaviour
{
	public Vector3 target;
	 public int damage = 0;
	 public int speed = 0;
	 public GameObject expl;
	private Transform tf;
	public virtual  void  Start (){
		// A zero target means none was assigned, so it aims at the player's position at spawn as a
		// fixed point; RFire sets target right after Instantiate, before Start runs.
		if (target == new Vector3(0, 0,0) && GameObject.FindWithTag("Player") != null){
			target = GameObject.FindWithTag("Player").transform.position;
		}
		tf = transform;
	}
	
	public virtual  void  Update (){
		var targetRotation = Quaternion.LookRotation(target - transform.position);
		transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, 40 * Time.deltaTime);
	}
	
	public virtual  void  OnCollisionEnter ( Collision collision  ){
		if(collision.collider.gameObject.GetComponent(typeof(Hit_Point)) != null){ //если коллайдер имеет скрипт HP
			((Hit_Point)collision.collider.gameObject.GetComponent(typeof(Hit_Point))).TakeDamage(damage); //вызов функции отнятия ХП
		}
		Instantiate(expl,tf.position,tf.rotation);
		Destroy(gameObject);
	}
}
