/*
 * Sets a projectile and each of its direct children moving along their own up axis at speed, and
 * destroys the projectile after lifeTime seconds. It is also destroyed on leaving a Shield layer,
 * or a DestroyArea layer unless bstay is 1.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {

	public int speed = 10;
	public float lifeTime = 5f;
	public int power = 1;
	public int bstay;

	// Use this for initialization
	void Start () {
		foreach (Transform child in transform) {
			child.GetComponent<Rigidbody2D>().velocity = child.transform.up.normalized * speed;
		}
		GetComponent<Rigidbody2D> ().velocity = transform.up.normalized * speed;
		Destroy (gameObject, lifeTime);
	}

	public int GetPower(){
		return power;
	}

	void OnTriggerExit2D(Collider2D collision) {
		string tag = LayerMask.LayerToName (collision.gameObject.layer);

		if (tag == "DestroyArea") {
			if (bstay != 1) {
				Destroy (gameObject);
			}
		} else if (tag=="Shield") {
			Destroy(gameObject);
		}
	}
}
