/*
 * Zigzags an enemy downward and fires every shotDelay seconds, switching direction with each
 * volley. With shottype 1, every muzzle is aimed at the player for each volley. Otherwise, each
 * muzzle fires without aiming and the first leg heads toward x = 0. Nothing moves or fires when
 * the Spaceship cannot shoot.
 */
using UnityEngine;
using System.Collections;

public class Enemy3 : MonoBehaviour {

	Spaceship spaceship;
	public int shottype = 0;

	public int hp = 1;
	public int point = 100;
	public int moveType = 0;
	public int moveDistance = 0;
	public int moveChangeSecond;
	private float startPositionX;

	// Use this for initialization
	IEnumerator Start () {
		spaceship = GetComponent<Spaceship> ();
		startPositionX = transform.position.x;

		// moveDirection is used only by the unaimed pattern. It mirrors the zigzag, so an enemy
		// starting at x ≥ 0 first goes down-left.
		float moveDirection = 1;
		if (startPositionX < 0) {
			moveDirection = 1;
		} else {
			moveDirection = -1;
		}
		if (!spaceship.canShot) {
			yield break;
		}
		{ 
			int myCount = 1;
			if (shottype == 1) {
				while (true) {
					if (myCount % 2 == 0) {
						Vector2 tmpvector = new Vector2 (-1.0f, -1.0f);
						// Move scales this unit vector by the ship speed. With speed 2, each leg
						// runs at about (±1.41, −1.41).
						Move (tmpvector.normalized);
					} else {
						Vector2 tmpvector = new Vector2 (1.0f, -1.0f);
						Move (tmpvector.normalized);
					}
					myCount++;

					foreach (Transform child in transform) {
						Vector2 playerPos = FindObjectOfType<Player> ().transform.position;
						
						// Aim is taken from the ship's centre, not from the muzzle. The rotation
						// is undone after the shot so it does not build up over volleys.
						float aim = GetAim (transform.position, playerPos);
						
						child.Rotate (0, 0, aim + 90);
						
						spaceship.Shot (child.transform);
						child.Rotate (0, 0, (-aim - 90));
						
					}
					yield return new WaitForSeconds (spaceship.shotDelay);
				}
			} else {
				while (true) {
					if (myCount % 2 == 0) {
						Vector2 tmpvector = new Vector2 (-1.0f * moveDirection, -1.0f);
						Move (tmpvector.normalized);
					} else {
						Vector2 tmpvector = new Vector2 (1.0f * moveDirection, -1.0f);
						Move (tmpvector.normalized);
					}
					myCount++;
					
					for (int i = 0; i < transform.childCount; i++) { 
						var shotPosition = transform.GetChild(i); 
						spaceship.Shot (shotPosition); 
					} 
					
					yield return new WaitForSeconds (spaceship.shotDelay);
				}
			}

		}
	}

	public void Move(Vector2 direction){
		GetComponent<Rigidbody2D> ().velocity = direction * spaceship.speed;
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
