/*
 * Removes the explosion's GameObject when OnAnimationFinish is invoked.
 */
using UnityEngine;

public class Explosion : MonoBehaviour {

    public Explosion() {
    }

    private void OnAnimationFinish() {
        Destroy(gameObject);
    }
}
