using UnityEngine;
using UnityEngine.UI;

public class ButtonHandler : MonoBehaviour{

	public GameObject score;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Public and parameterless so a UI Button's OnClick list can bind it.
	/// </summary>
	public void OnClick(){
	}

}
