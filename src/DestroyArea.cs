/*
 * Destroys any object whose collider leaves this trigger.
 */
using UnityEngine;

public class DestroyArea : MonoBehaviour {

	void OnTriggerExit2D(Collider2D collision) {
		Destroy (collision.gameObject);
	}
}
