/*
 * Moves an enemy sideways toward x = 0 until it is more than moveDistance from its start x. It
 * then zigzags downward, switching between down-right and down-left every moveChangeSecond
 * seconds. Nothing moves when the Spaceship cannot shoot, and this enemy never fires.
 */
using UnityEngine;
using System.Collections;

public class Enemy2 : MonoBehaviour {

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

		if (!spaceship.canShot) {
			yield break;
		}
			if (transform.position.x < 0) {
				Move (transform.right * 1);
			} else {
				Move (transform.right * -1);
			}

			while(true){
				float diff = Mathf.Abs(startPositionX - transform.position.x);
				Debug.Log("sabun:" + diff);
				// The distance is checked only every shotDelay seconds, so the enemy can overshoot
				// moveDistance by up to speed × shotDelay.
				if(diff > moveDistance){
					break;
				}
				yield return new WaitForSeconds (spaceship.shotDelay); 
			}
			

			int myCount = 1;
			while (true) {
				if (myCount%2 == 0) {
					Vector2 tmpvector = new Vector2 (-1.0f, -1.0f);
					// (−1, −1) normalized and times 3 is about (−2.12, −2.12) before Move
					// multiplies by speed. myCount starts at 1, so the first leg goes down-right.
					Move (tmpvector.normalized * 3.0f);
				} else {
					Vector2 tmpvector = new Vector2 (1.0f, -1.0f);
					Move (tmpvector.normalized * 3.0f);
				}
				myCount++;
				yield return new WaitForSeconds (moveChangeSecond);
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
