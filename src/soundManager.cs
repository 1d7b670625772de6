using UnityEngine;

public class soundManager : MonoBehaviour {
		public AudioSource[] audioSources;
		// Use this for initialization
		void Start () {
				audioSources = GetComponents<AudioSource>();
		}
	
		// Update is called once per frame
		void Update () {
	
		}
		public void playSound(int num){
				// num indexes this object's AudioSources in component order; out of range throws.
				audioSources[num].Play();
		}
}
