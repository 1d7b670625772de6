/*
 * Drifting asteroid with randomized speed, spin and size that moves along its negative up axis. It
 * takes damage from player bullets, gives points through Score.AddPoint when destroyed, and spins
 * in 0.1-second steps from a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class asteroid : MonoBehaviour {
	public float speed;
	private Vector2 moveDirection;
	
	public GameObject explosion;
	
	public int point = 100;
	public int hp = 20;
	
	float rotateSpeed = 10f;
	
	float scaleSeed = 0.9f;

	// Use this for initialization
	IEnumerator Start () {
		moveDirection = transform.up * -1;
		
		// Jitter of ±0.3 on speed and ±1 degree per tick on spin; at the default 10 degrees per
		// 0.1 s that is about 100 degrees a second.
		speed += Random.Range(-0.3f, 0.3f);
		rotateSpeed += Random.Range (-1.0f, 1.0f);
		
		Vector3 m_scale = transform.localScale;
		// Each axis changes by up to ±0.9 on its own, so asteroids can come out stretched.
		m_scale.x += Random.Range(-scaleSeed, scaleSeed);
		m_scale.y += Random.Range(-scaleSeed, scaleSeed);
		transform.localScale = m_scale;
		
		Move(moveDirection * speed);
		
		transform.Rotate(0,0,Random.Range(0f,90f));
		
		while(true) {
			transform.Rotate(0, 0, rotateSpeed);

			
			yield return new WaitForSeconds(0.1f);
		}
	}
	
	public void Move(Vector2 direction) {
		GetComponent<Rigidbody2D>().velocity = direction;
	}
	
	void OnTriggerEnter2D ( Collider2D c ) {
		string clayerName = LayerMask.LayerToName(c.gameObject.layer);
		// The hp > 0 check keeps a second hit in the same frame, before Destroy takes effect, from
		// scoring again.
		if ( clayerName == "Bullet (Player)" && hp > 0 ) {
			// The Bullet component sits on the parent of the collider that touched.
			Transform bullet = c.transform.parent;
			Bullet bulletControl = bullet.GetComponent<Bullet> ();
			hp = hp - bulletControl.power;
			
			if ( hp <= 0) {
				FindObjectOfType<Score>().AddPoint(point);
				Instantiate(explosion, transform.position, transform.rotation);
				Destroy(gameObject);
			}
			else {
				GetComponent<Animator> ().SetTrigger ("Damage");
			}

			
			// A bstay of 1 leaves the bullet's collider object in place so it can keep hitting.
			if ( bulletControl.bstay != 1 ) {
				Destroy(c.gameObject);
			}
		}
	}
}
