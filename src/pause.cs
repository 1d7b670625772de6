using UnityEngine;
using UnityEngine.UI;

public class pause : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void pauseGame() {
		// Timescale 0 stops physics and WaitForSeconds coroutines, but Update still runs.
		Time.timeScale = 0;
	}
}
