/*
 * Projectile that, on its first collision, damages a matching target and then swaps itself for the
 * explosion prefab; tagTarget picks which side it hurts.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class Bullet : MonoBehaviour
{
	 public int damage = 0;
	 public bool tagTarget = false;
	 public GameObject expl;
	private Transform tf;
	public virtual  void  Start (){
		tf = transform;
	}
	
	public virtual  void  OnCollisionEnter ( Collision collision  ){
		if (tagTarget == false){
			if (collision.collider.gameObject.tag == "enemi"){
				((HitPointEnemi)collision.collider.gameObject.GetComponent(typeof(HitPointEnemi))).HP(damage);
			}
		}
		else{
			if (collision.collider.gameObject.tag == "Player"){
				((Hit_Point)collision.collider.gameObject.GetComponent(typeof(Hit_Point))).TakeDamage(damage);
			}
		}
		// Reached on any hit, target or not, so every collision ends the bullet.
		Instantiate(expl,tf.position,tf.rotation);
		Destroy(gameObject);
	}
}
