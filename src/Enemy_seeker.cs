/*
 * Enemy that, every shotDelay seconds, fires each child muzzle at the player's current position
 * and then steers straight toward the player at spaceship speed. Player bullets lower its hp until
 * it scores, explodes and is destroyed.
 */
using UnityEngine;
using System.Collections;

public class Enemy_seeker : MonoBehaviour {
    private Spaceship spaceship;
    public int shottype;
    public int hp = 1;
    public int point = 100;
    // Use this for initialization
    IEnumerator Start () {
        spaceship = GetComponent<Spaceship>();
	
        while (true) {
            // The player's position is read once per cycle and shared by the shots and the
            // steering.
            var playerPos = (Vector2)GameObject.FindObjectOfType<Player>().transform.position;
            foreach (Transform shotPosition in this.transform) { //ここが全弾発射メソッド
                float rot = GetAim(this.transform.position, playerPos);
                shotPosition.Rotate(0, 0, rot + 90);
                this.spaceship.Shot(shotPosition);
                // Rotating back by the same angle leaves each muzzle in its original orientation
                // for the next cycle.
                shotPosition.Rotate(0, 0, -rot - 90);
            }

            Vector2 thisvec = new Vector2(this.transform.position.x, this.transform.position.y);
            Vector2 tmpvec = GetAimVec(thisvec, playerPos);

            // An enemy at (0, 4) and a player at (0, -4) give (0, -8), which normalizes to (0,
            // -1), so the speed is the same at any distance.
            Move(tmpvec.normalized); //いわゆる正規化

            yield return new WaitForSeconds(spaceship.shotDelay);
        }
    }

    public void Move(Vector2 direction) {
        GetComponent<Rigidbody2D>().velocity = direction * this.spaceship.speed;
    }

    public float GetAim(Vector2 p1, Vector2 p2) {
        float dx = p2.x - p1.x;
        float dy = p2.y - p1.y;

        float rad = Mathf.Atan2(dy, dx);

       return rad*Mathf.Rad2Deg;
    }

    //angleではなく、方向ベクトルで取得するように修正してみます
    public Vector2 GetAimVec(Vector2 p1, Vector2 p2) {
        // Returns the raw difference p2 minus p1, not a unit vector.
        float dx = p2.x - p1.x;
        float dy = p2.y - p1.y;

        var vec = new Vector2(dx, dy);

        return vec;
    }

    private void OnTriggerEnter2D(Collider2D c) {
        string layerName = LayerMask.LayerToName(c.gameObject.layer);
        if (layerName != "Bullet (Player)" || hp <= 0) return;

        Transform p = c.transform.parent;
        Bullet bullet = p.GetComponent<Bullet>();
        this.hp -= bullet.power;
        if (bullet.bstay !=1) { Destroy(c.gameObject); }
        if (hp <= 0) {
            FindObjectOfType<Score>().AddPoint(point);
            this.spaceship.Explosion();
            Destroy(this.gameObject);
        } else {
            this.spaceship.GetAnimator().SetTrigger("Damage");
        }
    }
}
