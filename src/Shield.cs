/*
 * Shield object that absorbs hits on trigger enter and is removed after lifeTime seconds or when
 * its hp runs out. Which bullets count depends on enemyFlag.
 */
using UnityEngine;

public class Shield : MonoBehaviour {
	public GameObject explosion;

	public float lifeTime = 5f;
	public int power = 1;
	public int hp = 10;
	public bool enemyFlag = true;
	
	AudioSource[] audioSources;
	
	private Animator animator;
	
	// Use this for initialization
	void Start () {
		audioSources = GetComponents<AudioSource>();

		animator = GetComponent<Animator>();
		
		Destroy (gameObject, lifeTime);
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	
	void OnTriggerEnter2D (Collider2D c) {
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
		else if (clayerName == "Bullet (Enemy)" && !enemyFlag ) {
			Destroy(c.gameObject);
			audioSources[0].Play();
			hp--;
			
			if (hp <= 0) {
				Destroy(gameObject);			
				GameObject.Find("Sound").GetComponent<soundManager>().playSound(3);
			}
		}
	}


	public Animator GetAnimator() {
		return animator;
	}
}
