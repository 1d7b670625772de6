using UnityEngine;

public class stages : MonoBehaviour {
	public GameObject[] stageList;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Counts entries in stageList, so this is the number of stages.
	/// </summary>
	public int StageNum(){
		return stageList.Length;
	}
}
