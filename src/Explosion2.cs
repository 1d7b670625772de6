/*
 * When OnAnimationFinish runs, it spawns the item prefab in its place and then destroys itself.
 */
using UnityEngine;

public class Explosion2 : MonoBehaviour {

    public GameObject item;

    public Explosion2()
    {
    }

    private void OnAnimationFinish()
    {
        Instantiate(item, transform.position, transform.rotation);
        Destroy(gameObject);
    }
}
