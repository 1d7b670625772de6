/*
 * Flies a missile straight along its facing at a fixed speed and removes it after lifeTime
 * seconds. Each frame, it makes the missile explode once it passes a randomly placed line near the
 * bottom edge of the Background area (enemy missiles) or near the top edge (player missiles).
 * Trigger exits against certain layers also blow it up, and player bullets wear down its hp first.
 */
using UnityEngine;

public class Missile : MonoBehaviour {
	/// <summary>
	/// Prefab spawned where the missile dies by its line or by a hit; DestroyArea exits and
	/// lifeTime expiry remove it without spawning this.
	/// </summary>
	public GameObject explosion;
	
	public int speed = 10;
	public float lifeTime = 5f;
	public int power = 1;
	public int hp = 1;
	public bool enemyFlag = true;

	/// <summary>
	/// Half-size bounds from the Background scale, centred on the origin: a scale of (6,10) gives
	/// min (-3,-5) and max (3,5).
	/// </summary>
	private Vector2 scale, min, max;
	private float randBombdistance;
	private Animator animator;
	private float timer = 0;
	public float waitingTime;
	
	// Use this for initialization
	// early than Start
	void Awake() {
		// Value between -2 and -0.1, so the explosion line lands 0.1 to 2 units inside the edge.
		// With min.y -5 and -1.2, an enemy missile bursts at y <= -3.8.
		randBombdistance = Random.Range(-2.0f, -0.1f);
	}
	void Start () {
		// Velocity is set only once, so the missile keeps the heading it had at spawn.
		GetComponent<Rigidbody2D>().velocity = transform.up.normalized * speed;
		
		Background background = FindObjectOfType<Background>();
		scale = background.transform.localScale;
		min = scale * -0.5f;
		max = scale * 0.5f;
		
		animator = GetComponent<Animator>();
		
		Destroy (gameObject, lifeTime);
	}
	
	// Update is called once per frame
	void Update () {
		if (enemyFlag) {
			if(transform.position.y <= min.y-randBombdistance) {
				Instantiate(explosion, transform.position, transform.rotation);
				Destroy(gameObject);
			}
		}
		else {
			if(transform.position.y >= max.y+randBombdistance) {
				Instantiate(explosion, transform.position, transform.rotation);
				Destroy(gameObject);
			}
		}
	}
	
	
	/// <summary>
	/// Runs when a collider leaves the trigger, not when it enters. Only the first matching layer
	/// branch runs.
	/// </summary>
	void OnTriggerExit2D (Collider2D c) {
		string clayerName = LayerMask.LayerToName(c.gameObject.layer);
		if(clayerName == "DestroyArea") {
			Destroy (gameObject);
		}
		else if (clayerName == "Bullet (Player)" && enemyFlag ) {
			hp--;
			

			Destroy(c.gameObject);
			GetAnimator().SetTrigger ("Damage");
			
			if( hp <= 0 ) {
				Instantiate(explosion, transform.position, transform.rotation);
				Destroy (gameObject);
			}

		}
		else if (clayerName == "Player" && enemyFlag ) {
			Instantiate(explosion, transform.position, transform.rotation);
			Destroy (gameObject);
		}
		else if (clayerName == "Enemy" && !enemyFlag ) {
			Instantiate(explosion, transform.position, transform.rotation);
			Destroy (gameObject);
		}
		else if (clayerName == "Bullet (Missile)" ) {
			Instantiate(explosion, transform.position, transform.rotation);
			Destroy (gameObject);
		}
		
	}


	public Animator GetAnimator() {
		return animator;
	}
}
