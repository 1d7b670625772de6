using UnityEngine;

/// <summary>
/// What the player, the enemies and the items share: speed, fire rate, bullet prefabs and the
/// explosion.
/// </summary>
public class Spaceship : MonoBehaviour {
	public float speed;
	public float shotDelay;
	public bool canShot;

	public GameObject bullet;
	// One bullet prefab a player level; Score.AddPoint takes bullet2[level-1].
	public GameObject[] bullet2;

	public GameObject explosion;

	public void Explosion() {
		Instantiate(explosion, transform.position, transform.rotation);
	}

	/// <summary>
	/// Makes a bullet at the origin's position, turned as the origin is.
	/// </summary>
	public void Shot(Transform origin) {
		Instantiate(bullet, origin.position, origin.rotation);
	}

	public Animator GetAnimator() {
		return GetComponent<Animator>();
	}
}
