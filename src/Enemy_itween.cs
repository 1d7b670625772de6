/*
 * Enemy that, if its Spaceship can shoot, glides along a two-point iTween path from its spawn x
 * toward the opposite side of x 0. Player bullets lower its hp until it scores, explodes and is
 * destroyed.
 */
using UnityEngine;
using System.Collections;

public class Enemy_itween : MonoBehaviour {
    private Spaceship spaceship;
    public int shottype;

    private float timer;
    public int hp = 1;
    public int point = 100;
    // Use this for initialization
    IEnumerator Start() {
        spaceship = GetComponent<Spaceship>();

        if (!spaceship.canShot) yield break;

        float nowX = transform.position.x;

        float moveDirection;
        // The side of x 0 it spawns on sets the sideways run: spawning at x -3 puts the path's end
        // at x 3.
        if (nowX < 0) {
            moveDirection = 6f;
        } else {
            moveDirection = -6f;
        }

        // ３次元ベクトルが配列になっていると思って下さい
        Vector3[] path = new Vector3[] {
        new Vector3( nowX, -2f+Random.Range(-1f,1f), 0 ),
        new Vector3( nowX+moveDirection, -4f+Random.Range(-1f,1f), 0 )
    };

        // The trip takes 6 to 10 s, and easeInQuad starts slow and speeds up toward the end.
        iTween.MoveTo(gameObject, iTween.Hash("path", path, "time", Random.Range(-2f, 2f) + 8f, "easetype", "easeInQuad"));


    }

    /// <summary>
    /// The direction becomes the velocity as it is, with no spaceship speed factor.
    /// </summary>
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
