using UnityEngine;

public class stage : MonoBehaviour {
	public GameObject[] waves;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// num is zero-based, valid from 0 to WaveNum() minus one.
	/// </summary>
	public GameObject ReturnWave(int num){
		return waves[num];
	}
	public int WaveNum(){

		

		return waves.Length;

	}
}
