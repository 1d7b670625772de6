/*
 * Drives a basic enemy that starts moving down its own up axis at the Spaceship speed. If the ship
 * can shoot, it runs one of four firing patterns chosen by shottype. A hit from the layer "Bullet
 * (Player)" subtracts the bullet's power from hp. At zero or below, the score gains point, the
 * ship explodes and the object is destroyed; otherwise the Damage animation trigger fires.
 */
using UnityEngine;
using System.Collections;

public class Enemy : MonoBehaviour {

	Spaceship spaceship;
	public int shottype = 0;
	public int hp = 1;
	public int point = 100;
	float timer = 0.0f;
	float waitCount = 0;

	// Use this for initialization
	IEnumerator Start () {
		spaceship = GetComponent<Spaceship> ();
		Move (transform.up * -1 * spaceship.speed);


		if (!spaceship.canShot) {
			yield break;
		}

        if (shottype == 1)
        {
            while(true)
            {
                // waitCount grows by 0.1 every 0.1 s. After a volley it is reset to a random value
                // between 0 and 0.5, so later gaps fall between shotDelay − 0.5 and shotDelay
                // seconds.
                if (waitCount > spaceship.shotDelay)
                {
                    foreach (Transform child in transform)
                    {
                        Vector2 playerPos = FindObjectOfType<Player>().transform.position;
                        
                        float aim = GetAim(transform.position,playerPos);
                        
                        // The muzzle is turned by aim plus a quarter turn for the shot, and the
                        // reverse rotation then restores it, so the rotation never accumulates.
                        // The aim is taken from the ship's centre, not from the muzzle.
                        child.Rotate(0,0,aim+90);
                        
                        spaceship.Shot(child.transform);
                        child.Rotate(0, 0, (-aim - 90));
                        
                    }
                    waitCount = Random.Range(0,0.5f);
                }
                waitCount += 0.1f;

                yield return new WaitForSeconds(0.1f);
            }
        }
        else if (shottype == 2)
        {
            // This only resets the same downward velocity and ends the coroutine, so these enemies
            // never shoot.
            Move(transform.up * -1 * spaceship.speed);
        }
        else if (shottype == 3)
        {
            Move (transform.up * -1 * spaceship.speed);
            float timerShot = 0.0f;
            float timeDelta = 0.0f;
            while (true) {
                // timerShot gains 0.5 every 0.5 s. With shotDelay 1.2, the first volley comes at
                // 1.0 s and later volleys every 1.5 s, which is the delay rounded up to a multiple
                // of 0.5.
                timeDelta = 0.5f;
                timerShot += timeDelta;
                if (timerShot >= spaceship.shotDelay) {
                    for (int i = 0; i < transform.childCount; i++) { 
                        var shotPosition = transform.GetChild(i); 
                        spaceship.Shot (shotPosition); 
                    } 
                    timerShot = 0.0f; 
                } 
                yield return new WaitForSeconds(timeDelta); 
            }
        }
        else
        {
            float timerShot = 0.0f;
            float timerMove = 0.0f;
            {
                float timeDelta = 0.0f;
                while (true)
                {
                    timeDelta = 0.5f;
                    timerShot += timeDelta;
                    timerMove += timeDelta;

                    // timerMove reaches 0.5 on every pass. The velocity is therefore redrawn every
                    // 0.5 s as the downward speed plus a random jitter of up to 0.3 on each axis.
                    if (timerMove >= 0.5f)
                    {
                        Vector2 randvector = new Vector2(Random.Range(-0.3f, 0.3f), Random.Range(-0.3f, 0.3f));
                        Move((Vector2)transform.up * -1 * spaceship.speed + randvector);
                        timerMove = 0.0f;
                    }
                    if (timerShot >= spaceship.shotDelay)
                    {
                        for (int i = 0; i < transform.childCount; i++)
                        {
                            var shotPosition = transform.GetChild(i);
                            spaceship.Shot(shotPosition);
                        }
                        timerShot = 0.0f;
                    }
                    yield return new WaitForSeconds(timeDelta);            
                }
            }
        }

    }

	public void Move(Vector2 direction){
		GetComponent<Rigidbody2D> ().velocity = direction;
	}

	/// <summary>
	/// Returns the angle from p1 to p2 in degrees, measured counterclockwise from +x and lying
	/// between −180 and 180. For a target straight below, Atan2(−1, 0) gives −90, so aim + 90 is 0
	/// and the muzzle keeps its rotation.
	/// </summary>
	public float GetAim(Vector2 p1, Vector2 p2){
		float x = p2.x - p1.x;
		float y = p2.y - p1.y;
		float rad = Mathf.Atan2 (y, x);
		return rad*Mathf.Rad2Deg;
	}

	void OnTriggerEnter2D(Collider2D collision) {
		string tag = LayerMask.LayerToName (collision.gameObject.layer);

		// The hp > 0 guard stops a second hit in the same step from scoring twice, because Destroy
		// takes effect only at the end of the frame.
		if (tag == "Bullet (Player)" && hp > 0) {
			// The collider sits on a child of the bullet object, so Bullet is read from the
			// parent. When bstay is 1, the bullet is not destroyed and keeps flying.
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
