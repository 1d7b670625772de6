using UnityEngine;
using UnityEngine.UI;

public class sendscore : MonoBehaviour {
		// Use this for initialization
		void Start () {
	
		}
		
		// Update is called once per frame
		void Update () {

		}
		public void SetHighscoreText(string highscore){
	
				// Looked up by name on every call; a missing object or Text component throws.
				GameObject.Find ("SendHighText").GetComponent<Text> ().text = highscore;
		}
}
