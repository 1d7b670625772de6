using UnityEngine;


public class bgm : MonoBehaviour {
	public AudioSource[] audioSources;
	
	// Use this for initialization
	void Start () {
		audioSources = GetComponents<AudioSource>();		
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	/// <summary>
	/// The index follows the order of AudioSource components on this object, collected in Start.
	/// </summary>
	public void playSound(int num) {
		audioSources[num].Play();
	}
	
	public void stopSound(int num) {
		audioSources[num].Stop();
	}
}
