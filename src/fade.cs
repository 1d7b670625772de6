/*
 * Tweens the alpha of a black Image on this object with iTween, 0 to 1 over one second for FadeIn.
 */
using UnityEngine;
using UnityEngine.UI;

public class fade : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void FadeIn() {
		// iTween calls SetValue by name with each alpha value as the tween runs.
		iTween.ValueTo(
			gameObject,
			iTween.Hash(
				"from", 0f, "to", 1f, "time", 1f, "onupdate", "SetValue"
			)
		);
	}

	private void FadeOut() {
		iTween.ValueTo(
			gameObject,
			iTween.Hash(
				"from", 1f, "to", 0f, "time", 1f, "onupdate", "SetValue"
			)
		);
	}

	private void SetValue(float alpha) {
		gameObject.GetComponent<Image>().color = new Color(0f, 0f, 0f, alpha);
	}
}
