using UnityEngine;

/// <summary>
/// Holds scene references only and has no behaviour of its own.
/// </summary>
public class ScoreBoard : MonoBehaviour {
	public GameObject scoreBoard;
	public GameObject title;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

		
	}
}
