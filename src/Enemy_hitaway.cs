/*
 * Drives an enemy on 0.1 s coroutine ticks. It flies down until y falls below moveDistance, then
 * sweeps sideways toward the far side of x 0, reversing on a tick count and firing from each child
 * transform every waittime ticks. Player bullets lower hp until the enemy scores, explodes and is
 * destroyed.
 */
using UnityEngine;
using System.Collections;

public class Enemy_hitaway : MonoBehaviour {

    private Spaceship spaceship;
    public int shottype;

    public int moveType;
    public float moveDistance;

    public float moveChangeSecond;

    public int hp = 1;
    public int point = 100;
    public int waittime=20;

    // Use this for initialization
    IEnumerator Start () {
        spaceship = GetComponent<Spaceship>();

        // Only a Spaceship with canShot moves at all; otherwise the coroutine ends at once and the
        // enemy keeps its spawn velocity.
        if (spaceship.canShot) {


            Move(transform.up * -1f);

            while(true){
                // This is polled every 0.1 s, so the enemy can pass moveDistance by up to one tick
                // of travel.
                if (transform.position.y < moveDistance) {
                    break;
                }
                yield return new WaitForSeconds(0.1f);
            }

            int myCount = 0;
            int myCountShot = 0;

            float firstSideMove = 0;
            if (transform.position.x <= 0) {
                firstSideMove = 1f;
            } else {
                firstSideMove = -1f;
            }

            Vector2 tmp = new Vector2(firstSideMove, 0);
            Move(tmp);

            while (true) {                

                if (myCount >= 10) {

                    // Each reversal also sets the speed to half: a velocity x of 2 becomes
                    // direction -1, scaled to 0.5 and then multiplied by spaceship speed.
                    Vector2 tmpvector = new Vector2(GetComponent<Rigidbody2D>().velocity.x * -1f, 0);
                    Move(tmpvector.normalized*0.5f);

                    // Resetting to 1, plus the increment below, puts the first reversal after 1.0
                    // s and later ones every 0.9 s.
                    myCount = 1;
                }

                myCount++;

                // With waittime 20, the first volley fires after 2.0 s, and the reset to 0 plus
                // the increment keeps later volleys 20 ticks apart.
                if (myCountShot >= waittime) {
                    for (int i = 0; i < transform.childCount; i++) {
                        var shotPosition = transform.GetChild(i);
                        this.spaceship.Shot(shotPosition);
                    }
                    myCountShot = 0;
                }
                myCountShot++;

                yield return new WaitForSeconds(0.1f);
            }
        }else
        yield break;

    }

    public void Move(Vector2 direction) {
        GetComponent<Rigidbody2D>().velocity = direction * this.spaceship.speed;
    }

    public float GetAim(Vector2 p1, Vector2 p2) {
        float dx = p2.x - p1.x;
        float dy = p2.y - p1.y;

        float rad = Mathf.Atan2(dy, dx);

        return rad * Mathf.Rad2Deg;
    }

    private void OnTriggerEnter2D(Collider2D c) {
        string layerName = LayerMask.LayerToName(c.gameObject.layer);
        // The hp check drops extra hits that arrive before the deferred Destroy takes effect, so
        // points are added only once.
        if (layerName != "Bullet (Player)" || hp <= 0) return;

        Transform p = c.transform.parent;
        Bullet bullet = p.GetComponent<Bullet>();
        this.hp -= bullet.power;
        if (bullet.bstay != 1) { Destroy(c.gameObject); }
        if (hp <= 0) {
            FindObjectOfType<Score>().AddPoint(point);
            this.spaceship.Explosion();
            Destroy(this.gameObject);
        } else {
            this.spaceship.GetAnimator().SetTrigger("Damage");
        }
    }
}
