/*
 * Drifts down its up axis at the Spaceship speed. If it can shoot, it periodically spawns the
 * container prefab at children named initPosition. The copies are parented to this enemy's own
 * parent, so they survive its destruction. Hits are handled as in the other enemies.
 */
using UnityEngine;
using System.Collections;

public class Enemy_ac : MonoBehaviour {

	Spaceship spaceship;
	public int hp = 140;
	public int point = 1000;
	float timer = 0.0f;
	public GameObject container;
	float waitCount = 0;

	// Use this for initialization
	IEnumerator Start () {
		spaceship = GetComponent<Spaceship> ();
		Move (transform.up * -1 * spaceship.speed);


		if (!spaceship.canShot) {
			yield break;
		}
		GameObject parentObj = transform.parent.gameObject;
		while(true){
			if(waitCount > spaceship.shotDelay){
				foreach (Transform child in transform) {
					// Random.Range with integer bounds excludes the maximum and returns −1 or 0.
					// Each initPosition therefore spawns with about even odds per volley.
					if(Random.Range(-1,1) < 0 && child.gameObject.name == "initPosition"){
						GameObject initObj = (GameObject) Instantiate(container, child.transform.position, child.transform.rotation);
						initObj.transform.parent = parentObj.transform;
					}
				}
				// After a volley, the next one comes between shotDelay − 1.5 and shotDelay seconds
				// later. If the random draw already exceeds shotDelay, it fires again on the very
				// next 0.1 s tick.
				waitCount = Random.Range(0,1.5f);
			}
			waitCount += 0.1f;

			yield return new WaitForSeconds(0.1f);
		}
	}
	
	public void Move(Vector2 direction){
		GetComponent<Rigidbody2D> ().velocity = direction;
	}

	public float GetAim(Vector2 p1, Vector2 p2){
		float x = p2.x - p1.x;
		float y = p2.y - p1.y;
		float rad = Mathf.Atan2 (y, x);
		return rad*Mathf.Rad2Deg;
	}
	
	void OnTriggerEnter2D(Collider2D collision) {
		string tag = LayerMask.LayerToName (collision.gameObject.layer);
		
		if (tag == "Bullet (Player)" && hp > 0) {
			Transform holder = collision.transform.parent;
			Bullet bullet = holder.GetComponent<Bullet>();
			hp = hp - bullet.power;
			if (bullet.bstay != 1) {
				Destroy (collision.gameObject);
			}
			if (hp <= 0) {
				FindObjectOfType<Score> ().AddPoint (point);
				spaceship.Explosion ();
				Destroy (gameObject);
			} else {
				spaceship.GetAnimator ().SetTrigger("Damage");
			}
		}
	}
}
