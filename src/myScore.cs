/*
 * Shows score values in three Text fields, either as given or, in UpdateScore, as read from the
 * Score component on the "Score GUI" object.
 */
using UnityEngine;
using UnityEngine.UI;

public class myScore : MonoBehaviour {
	public Text hsTx;
	public Text dhsTx;
	public Text sTx;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void SetHs(int num) {
		hsTx.text = num.ToString();
	}
	
	public void SetDHs(int num) {
		dhsTx.text = num.ToString();
	}
	
	public void SetS(int num) {
		sTx.text = num.ToString();
	}
	
	public void UpdateScore() {
		GameObject scoreGameObj = GameObject.Find("Score GUI");
		int highScoreFame = scoreGameObj.GetComponent<Score>().GetHighScoreFame();
		// Also resets that Score's highScore field to its stored int, as a side effect of
		// GetHighScore.
		int highScore = scoreGameObj.GetComponent<Score>().GetHighScore();
		
		hsTx.text = highScoreFame.ToString();
		dhsTx.text = highScore.ToString();
	}
}
