/*
 * A boss that moves down until its y drops below 2.5, then patrols sideways between x = ±1.8. On
 * each 0.1 s tick it may spawn container copies at initPosition children. On every eleventh tick
 * it aims each shotPosition child at the player and fires. Hits are handled as in the other
 * enemies.
 */
using UnityEngine;
using System.Collections;

public class Enemy_ac_boss : MonoBehaviour {

	Spaceship spaceship;
	public int hp = 300;
	public int point = 3000;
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

		// Position is checked only every 0.1 s, so the boss can dip slightly below 2.5 before it
		// turns.
		while (true) {
			if(transform.position.y < 2.5f){
				break;
			}
			yield return new WaitForSeconds (0.1f);
		}

		int myCount = 0;
		int myCountMax = 10;

		bool flag = true;
		float firstSideMove = 0;
		if(transform.position.x <= 0){
			firstSideMove = 1.0f;
			flag = true;
		} else{
			firstSideMove = -1.0f;
			flag = false;
		}

		// The (±1, 0) velocity is set without the speed factor. The first pass therefore runs at 1
		// unit per second toward the far side.
		Vector2 tmp = new Vector2 (firstSideMove, 0);
		Move (tmp);
		GameObject parentObj = transform.parent.gameObject;


		while(true){
			if(transform.position.x > 1.8f && flag == true){
				// The flipped x velocity is normalized and scaled to 0.5, so every pass after the
				// first runs at half speed. flag records the heading, so the turn happens once per
				// edge.
				Vector2 tmpvector = GetComponent<Rigidbody2D> ().velocity * -1.0f * spaceship.speed;
				tmpvector = new Vector2(tmpvector.x, 0);
				Move(tmpvector.normalized * 0.5f);
				flag = false;
				Debug.Log("right:" + transform.position.x);
			} else if(transform.position.x < -1.8f && flag == false){
				Vector2 tmpvector = GetComponent<Rigidbody2D> ().velocity * -1.0f * spaceship.speed;
				tmpvector = new Vector2(tmpvector.x, 0);
				Move(tmpvector.normalized * 0.5f);
				flag = true;
				Debug.Log("left:" + transform.position.x);
			} 

			myCount++;

			if(waitCount > spaceship.shotDelay){
				foreach (Transform child in transform) {
					if(child.gameObject.name == "initPosition" && Random.Range(-1,1) < 0 ){
						GameObject initObj = (GameObject) Instantiate(container, child.transform.position, child.transform.rotation);
						initObj.transform.parent = parentObj.transform;
					}
				}
				waitCount = Random.Range(0,1.5f);
			}

			// myCount counts 0.1 s ticks. With myCountMax 10, the boss fires on the eleventh tick,
			// about every 1.1 s.
			if(myCount > myCountMax){
				foreach (Transform child in transform) {
					if(child.gameObject.name == "shotPosition"){
						Vector2 playerPos = FindObjectOfType<Player>().transform.position;
						
						float aim = GetAim(transform.position,playerPos);
						
						child.Rotate(0,0,aim+90);
						
						spaceship.Shot(child.transform);
						child.Rotate(0, 0, (-aim - 90));
					}
				}
				myCount = 0;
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
