/*
 * Runs the wave loop for the current stage. While the Manager reports play, it spawns the stage's
 * current wave as a child and waits until no child of that wave sits at z == 0. It then destroys
 * the wave and advances. Reaching the stage's wave count calls stageClear and starts again from
 * wave zero. resetWave and destroyWave let other code restart or end the wave in progress.
 */
using UnityEngine;
using System.Collections;

public class Emitter : MonoBehaviour {
	public GameObject[] waves;
	int currentWave = 0;
	GameObject currentWaveObject;
	int zenmetu = 0;
	bool restartFlag = false;
	int stageNum = 0;
	Manager manager;
	GameObject stages;

	// Use this for initialization
	IEnumerator Start () {
		// waves is only checked for length here; the waves that are spawned come from the Stages
		// object.
		if (waves.Length == 0) {
			yield break;
		}
		manager = FindObjectOfType<Manager> ();
		this.stages = GameObject.Find ("Stages");
        while (true) {
            while (!manager.IsPlaying()) {
                yield return new WaitForEndOfFrame();
            }
            restartFlag = false;
            var wave = (GameObject)Instantiate(this.stages.GetComponent<stages>().stageList[stageNum].GetComponent<stage>().ReturnWave(currentWave), transform.position,
            Quaternion.identity);
            currentWaveObject = wave;
            wave.transform.parent = transform;
            zenmetu = 0;
            // zenmetu becomes 1 either when the count reaches zero here or through destroyWave.
            // The check runs once per frame.
            while (zenmetu != 1)
            {
                int childSum = 0;
                foreach (Transform child in wave.transform)
                {
                    if (child.transform.position.z == 0)
                    {
                        childSum++;
                    }
                }
                if (childSum == 0)
                {
                    zenmetu = 1;
                }
                yield return new WaitForEndOfFrame();
            }
            Destroy(wave);
            // After resetWave, currentWave stays 0 instead of advancing to 1, so the stage replays
            // from its first wave.
            if (!restartFlag)
            {
                currentWave++;
            }
            if (this.stages.GetComponent<stages>().stageList[stageNum].GetComponent<stage>().WaveNum() <= currentWave)
            {
                manager.stageClear();
                currentWave = 0;
            }
        }
	}

	public void resetWave(){
		currentWave = 0;
		restartFlag = true;
	}

	public void SetStageNum(int num){
		stageNum = num;
	}

	public int GetStageNum(){
		return stageNum;
	}

	public void destroyWave(){
		foreach (Transform child in transform) {
			Destroy(child.gameObject);
		}
		zenmetu = 1;
	}


}
