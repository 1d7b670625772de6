/*
 * Enemy that drifts along its initial downward direction and, at jittered intervals, turns its
 * whole body to face the player and fires every child muzzle. Player bullets lower its hp until it
 * scores, explodes and is destroyed.
 */
using UnityEngine;
using System.Collections;

public class Enemy_torret : MonoBehaviour {
    private Spaceship spaceship;
    public int shottype;

    private Vector2 moveDirection;

    public int hp = 1;
    public int point = 100;

    // Use this for initialization
    IEnumerator Start() {
        spaceship = GetComponent<Spaceship>();

        // This is cached once, so later turns toward the player change transform.up but not the
        // path.
        moveDirection = transform.up * -1;
        Move(moveDirection);

        while (true) {
            var playerPos = (Vector2)GameObject.FindObjectOfType<Player>().transform.position;

            foreach (Transform shotPosition in this.transform) { //ここが全弾発射メソッド
                float rot = GetAim(this.transform.position, playerPos);
                // Turning the parent turns every child with it; the angle is the same on each pass
                // because it depends only on the enemy and player positions.
                this.transform.rotation = Quaternion.Euler(0, 0, rot + 90);

                this.spaceship.Shot(shotPosition);
            }

            Move(moveDirection);
            // Waits shotDelay plus or minus up to 1 s, so a shotDelay of 3 gives 2 to 4 s.
            yield return new WaitForSeconds(spaceship.shotDelay + Random.Range(-1.0f, 1.0f) );
        }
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

    //angleではなく、方向ベクトルで取得するように修正してみます
    public Vector2 GetAimVec(Vector2 p1, Vector2 p2) {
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
