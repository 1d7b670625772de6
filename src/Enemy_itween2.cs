/*
 * Enemy that descends until y is below 4.5, follows a randomized iTween path toward the screen
 * center, then waits 2 s and fires shotNum aimed volleys while drifting sideways. Control passes
 * through callbacks: iTween's onComplete calls WaitAndShot, which uses Invoke to reach
 * StartRenzokuShot, which starts the DelayMethod coroutine. Move takes the finished velocity, so
 * callers multiply by spaceship speed.
 */
using UnityEngine;
using System.Collections;

public class Enemy_itween2 : MonoBehaviour {

    private Spaceship spaceship;
    public int shottype;


    private float timer;
    public int hp = 1;
    public int point = 100;
    public int shotNum = 1;
    public float shotWaitTime = 0.2f;//弾を撃つ間隔
    // Use this for initialization
    IEnumerator Start() {
        spaceship = GetComponent<Spaceship>();

        if (!spaceship.canShot) yield break;

        //数値を一回自身が持っておくのか・・・
        float nowX = transform.position.x;

        float moveDirection;
        if (nowX < 0) {
            moveDirection = 6f;
        } else {
            moveDirection = -6f;
        }

        while (true) {

            Move(transform.up * -1f * this.spaceship.speed);

            // This is polled every 0.5 s, so the enemy can pass 4.5 by up to half a second of
            // travel before it stops.
            if (transform.position.y < 4.5) {

                Move(transform.up * 0); 
                break;
            }

            yield return new WaitForSeconds(0.5f);
        }

        // ３次元ベクトルが配列になっていると思って下さい
        Vector3[] path = new Vector3[] {
        new Vector3( nowX, 2f+Random.Range(-1f,1f), 0 ),
        new Vector3( Random.Range(-1f,1f), Random.Range(-1f,1f), 0 )
    };

        // The path starts at the spawn x near y 2 and ends within one unit of the origin, taking 4
        // to 8 s.
        iTween.MoveTo(gameObject, iTween.Hash("path", path, "time", Random.Range(-2f, 2f) + 6f, "easetype", "easeInQuad",  //　ここまでのふるまいが終わって
            "onComplete", "WaitAndShot", "oncompletetarget", this.gameObject));             // このオブジェクトの WaitAndShot メソッドを呼び出します


    }

    public void WaitAndShot() {

            Invoke("StartRenzokuShot", 2);

        
    }

    public void OneShot() {
        foreach (Transform shotPosition in this.transform) {

            Vector2 target = GameObject.FindObjectOfType<Player>().transform.position;

            float rot = GetAim(this.transform.position, target);
            float dif = Random.Range(-5f, 5f);
            // Adding 90 means a player straight below (rot -90) needs no turn of the muzzle; the
            // random 5 degree jitter spreads the shots.
            shotPosition.Rotate(0, 0, rot + 90 + dif); //Rotate(x,y,z)
            this.spaceship.Shot(shotPosition);
            // Undoing the same rotation restores the muzzle, so the jitter never builds up between
            // volleys.
            shotPosition.Rotate(0, 0, -rot - 90 - dif);
        }
    }

    public void StartRenzokuShot() {
        StartCoroutine(DelayMethod(shotWaitTime));

        //動かし始めないと 動いていかないですよ？

        if (transform.position.x < 0) {
            // The enemy drifts away from center: left of x 0 it keeps moving left, otherwise it
            // moves right.
            Move(transform.right * -1f * this.spaceship.speed);
        } else {

            Move(transform.right * 1f * this.spaceship.speed);
        }



    }

    private IEnumerator DelayMethod(float waitTime) {
        var count = 0;
        while (true) {

            Debug.Log("wait");
            // With shotNum 3 and shotWaitTime 0.2, volleys fire at 0, 0.2 and 0.4 s; shotNum 0
            // fires nothing.
            if (count >= shotNum) {
                break;
            } else {

                OneShot();
                count++;

                yield return new WaitForSeconds(waitTime);
            }
        }
    }

    public void Move(Vector2 direction) {
        GetComponent<Rigidbody2D>().velocity = direction;
    }

    public float GetAim(Vector2 p1, Vector2 p2) {
        float dx = p2.x - p1.x;
        float dy = p2.y - p1.y;

        float rad = Mathf.Atan2(dy, dx);

        return rad * Mathf.Rad2Deg;
    }

    private void OnTriggerEnter2D(Collider2D c) {
        string layerName = LayerMask.LayerToName(c.gameObject.layer);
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
