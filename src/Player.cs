/*
 * Controls the player ship. Update moves it by the first touch's drag, clamped inside the
 * Background area. A 0.1-second coroutine tick handles firing, the kinsetu fire-rate bonus and the
 * weapon cooldowns. Trigger contacts change hp and the HP slider, and reaching 0 hp calls
 * Manager.GameOver. Score.AddPoint raises level and overwrites spaceship.shotDelay, keeping the
 * kinsetu bonus when kinsetuFlag is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour {
	Spaceship spaceship;
	
	public int level = 1;
	public int hp = 10;

	Background background;
	
	Vector2 startPos;
	Vector2 directionTmp;
	Vector2 endPos;
	
	public Text world_x;
	public Text world_y;
	public Text world_z;
	
	public GameObject[] sweapon;
	
	private AudioSource soundShot;
	private AudioSource soundDamage;
	
	Slider slider;
	Text levelText;
	
	public GameObject[] subWeapon;
	
	/// <summary>
	/// Both counters are in seconds and go down by 0.1 each coroutine tick; while shotDisableCount
	/// is above 0, main shots are held back.
	/// </summary>
	public float shotDisableCount = 0;
	public float subDisableCount = 0;
	public bool kinsetuFlag = false;
	
	public GameObject SubReady;
	
	int[] LevelUP = {2000, 4000, 6000};
	
	public float kinsetuBonus =0.1f;
	private float kinsetuRange = 3.0f;
	
	IEnumerator Start() {
		spaceship = GetComponent<Spaceship>();
		AudioSource[] audioSources = GetComponents<AudioSource>();
		// Expects at least two AudioSources on the object: the first for shots, the second for
		// damage.
		soundShot = audioSources[0];
		soundDamage = audioSources[1];
		slider = GameObject.Find("HPSlider").GetComponent<Slider>();
		levelText = GameObject.Find("LevelText").GetComponent<Text>();
		SubReady = GameObject.Find ("Manager");
		background = FindObjectOfType<Background>();
		
		float shotWaitCount = 0;
		
		while(true) {
			
			//kinsetu check		
			int mask = 1 << 9;
			
			RaycastHit2D hit;
			if(hit = Physics2D.Raycast(transform.position, Vector2.up, 10f, mask)) {
				GameObject targetObj = hit.transform.gameObject;
				float kyori = Mathf.Abs(targetObj.transform.position.y-transform.position.y);
				// The bonus is subtracted once on entering range and added back once on leaving,
				// so kinsetuFlag tracks whether shotDelay currently includes it.
				if (kyori < kinsetuRange) {
					if (!kinsetuFlag) {
						kinsetuFlag = true;
						spaceship.shotDelay -= kinsetuBonus;
					}
				}
				else {
					if (kinsetuFlag) {
						kinsetuFlag = false;
						spaceship.shotDelay = spaceship.shotDelay + kinsetuBonus;
					}
				}
			} //kinsetu none
			else {
				if (kinsetuFlag) {
					kinsetuFlag = false;
					spaceship.shotDelay = spaceship.shotDelay + kinsetuBonus;
				}
			}
			
			// Counts elapsed time in 0.1 steps, so a shotDelay of 0.2 fires about every second
			// tick.
			shotWaitCount += 0.1f;
			if (spaceship.shotDelay <= shotWaitCount && shotDisableCount <= 0) {
				spaceship.Shot(this.transform);
				soundShot.Play();
				shotWaitCount = 0;
			}
			
			if (shotDisableCount > 0) {
				shotDisableCount -= 0.1f;
			}
			if (subDisableCount > 0) {
				subDisableCount -= 0.1f;
			}
			else {
				// Called on every tick while the sub cooldown is 0 or below, not only when it
				// first runs out.
				SubReady.GetComponent<Manager>().SetSubReady(true);
			}
			
			
			yield return new WaitForSeconds (0.1f);
		}
	}
	
	void Update() {
		levelText.text = "LEVEL "+level.ToString();

		// Touch input
		if(Input.touchCount > 0) {
			// Only the first touch moves the ship; the double-tap loop below just logs the
			// position.
			Touch myTouch = Input.GetTouch(0);
			foreach (Touch touchTmp in Input.touches) {
				if (touchTmp.tapCount > 1) {
					// And would have to check on 'Input.GetTocuh(X).phase' to check if its 'TouchPhase.Began'
					if(touchTmp.phase==TouchPhase.Began) {
						Vector3 tapPoint = new Vector3(touchTmp.position.x, touchTmp.position.y, 10f);
						tapPoint = Camera.main.ScreenToWorldPoint(tapPoint);
						Debug.Log ("positionLog:"+touchTmp.position.x + ":" + touchTmp.position.y);
					}
				}
			}
			
			
			Move(myTouch.deltaPosition);
		}

	}

	void Move (Vector2 direction){
		
		Vector2 scale = background.transform.localScale;
		Vector2 min = scale * -0.5f;
		Vector2 max = scale * 0.5f;

		Vector2 pos = transform.position;
		// deltaPosition is in screen pixels for this frame, scaled by ship speed and deltaTime.
		pos += direction * spaceship.speed * Time.deltaTime;
		pos.x = Mathf.Clamp (pos.x, min.x, max.x);
		pos.y = Mathf.Clamp (pos.y, min.y, max.y);
		this.transform.position = pos;
	}

	public Spaceship getSpaceship() {
		return spaceship;
	}
	
	public void DestroyPlayer() {
		Destroy(gameObject);
	}
	
	public void SubWeaponShot(int num) {
		// Unity names spawned copies with "(Clone)", so a sub weapon can't fire while its previous
		// copy still exists.
		if(GameObject.Find(subWeapon[num].name+"(Clone)") != null) {
			return;
		}
		if (subDisableCount > 0) {
			return;
		}
				
		//shield
		if (num == 1) {
			// Shield: 8-second cooldown, spawned 0.7 above the ship and parented to it so it
			// follows.
			subDisableCount = 8.0f;
			Vector3 shieldPos = new Vector3(transform.position.x, transform.position.y+0.7f, transform.position.z);
			GameObject subObj = (GameObject)Instantiate(subWeapon[num], shieldPos, transform.rotation);
			subObj.transform.parent = this.transform;
			
			SubReady.GetComponent<Manager>().SetSubReady(false);
		}		
		//aisatsu no sonota
		else {
			Instantiate(subWeapon[num], transform.position, transform.rotation);
		}
		
		//bom
		if(num == 0) {
				// Bomb: also blocks main shots for 1 second, with a 3-second sub cooldown.
				shotDisableCount = 1f;
				subDisableCount = 3f;
				SubReady.GetComponent<Manager>().SetSubReady(false);
		}
	}

	void OnTriggerEnter2D (Collider2D c) {
		string clayerName = LayerMask.LayerToName(c.gameObject.layer);
		
		if (clayerName == "Bullet (Enemy)") {
			Destroy(c.gameObject);
		}
		
		// Enemy bullets and enemy bodies each cost 1 hp and 1 slider point, and trigger the
		// Invincible animation.
		if (clayerName == "Bullet (Enemy)" || clayerName == "Enemy" ) {
			hp--;
			
			soundDamage.Play();
			spaceship.GetAnimator().SetTrigger ("Invincible");
			slider.value--;
			
			if( hp == 0 ) {
				FindObjectOfType<Manager>().GameOver();
				spaceship.Explosion();
				Destroy(gameObject);
				// The slider is set back to 10 after game over; the player object is already
				// queued for destruction.
				slider.value = 10;
			}

		}
		
		if (clayerName == "Item" ) {
			if (c.gameObject.GetComponent<Item>().itemType == 1) {
				hp++;
				slider.value++;
			}
		}
		
		
	}
}
