/*
 * Pickup that falls at its Spaceship's speed and, on touching the Player layer, adds point to the
 * score, plays sound 0 and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class Item : MonoBehaviour {

    private AudioSource soundGet;

    public int itemType;

    private Spaceship spaceship;

    public int point = 100;

    // Use this for initialization
    IEnumerator Start() {
        spaceship = GetComponent<Spaceship>();
        // The velocity is set once here and nothing changes it later.
        Move(transform.up * -1f);

        yield break;
    }


    public void Move(Vector2 direction) {
        GetComponent<Rigidbody2D>().velocity = direction * this.spaceship.speed;
    }

    private void OnTriggerEnter2D(Collider2D c) {
        string layerName = LayerMask.LayerToName(c.gameObject.layer);
        // Other layers, bullets included, pass through without effect.
        if (layerName != "Player") return;
        FindObjectOfType<Score>().AddPoint(point);
        GameObject.Find("Sound").GetComponent<soundManager>().playSound(0);

        Destroy(gameObject);
    }
}
