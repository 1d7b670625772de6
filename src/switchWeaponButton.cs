/*
 * Cycles through a set of weapon buttons, showing the chosen one and hiding the rest, and plays
 * the first attached audio source on each switch.
 */
using UnityEngine;

public class switchWeaponButton : MonoBehaviour {
	private AudioSource[] audioSources;
			public GameObject[] buttonObj;
			public int fastNum;
			// Use this for initialization
			void Start () {
					audioSources = GetComponents<AudioSource>();
			}
			
			// Update is called once per frame
			void Update () {
			
			}
			public void ShowButton(int num){
					buttonObj[num].SetActive(true);
					for(int i=0;i<=buttonObj.Length-1;i++){
							Debug.Log("i:"+i);
							if(i!=num){
							buttonObj[i].SetActive(false);
							}
					}
			}
			public void SwitchWeapon(){
        // With three buttons, fastNum advances 0, 1, 2, then wraps back to 0.
        if(fastNum < buttonObj.Length-1){
				fastNum = fastNum+1;
					ShowButton(fastNum);
			}else{
					fastNum = 0;
					ShowButton(fastNum);
			}
        audioSources[0].Play();
	}
}
