/*
 * Spawns a daily stage's enemy group. The prefab index and count come from GetStage on
 * DailyStageArray for this stageNum and num. The count is then scaled down for some pattern
 * numbers, and the group is placed the same way as in asteroidMaker.
 */
using UnityEngine;


public class asteroidMakerDaily : MonoBehaviour {
	GameObject emitterObj;
	
	int numAsteroid;
	
	public int stageNum;
	public int num;
	
	public bool objFlag;
	
	GameObject DailyStageArrayObj;
	
	public float randomSeed = 2f;
	

	
	void Start () {
		emitterObj = GameObject.Find("Emitter");
		DailyStageArrayObj = GameObject.Find("DailyStageArray");
		
		int asteroidPreNumber = DailyStageArrayObj.GetComponent<GetStage>().GetPattern(stageNum, num);
		numAsteroid =  DailyStageArrayObj.GetComponent<GetStage>().GetNumber(stageNum, num);
		
		GameObject asteroidPre = DailyStageArrayObj.GetComponent<GetStage>().GetEnemyPre(asteroidPreNumber);
		
		// Patterns 15–16 halve the count, 17–18 divide it by 3 and 19 by 4, with integer division
		// lifted back to at least 1.
		if (asteroidPreNumber >= 15 && asteroidPreNumber <= 16) {
			numAsteroid = numAsteroid/2;
			if (numAsteroid == 0) {
				numAsteroid = 1;
			}
		}
		else if (asteroidPreNumber >= 17 && asteroidPreNumber <= 18) {
			numAsteroid = numAsteroid/3;
			if (numAsteroid == 0) {
				numAsteroid = 1;
			}
		}
		else if (asteroidPreNumber == 19 ) {
			numAsteroid = numAsteroid/4;
			if (numAsteroid == 0) {
				numAsteroid = 1;
			}
		}
		
		// Pattern 16 is divided again after the first rule, without the minimum: 10 becomes 5 and
		// then 1, and 1 becomes 0 after being lifted to 1, so nothing spawns.
		if(asteroidPreNumber == 16) {
			numAsteroid = numAsteroid/3;
		}
		
		GameObject parentObj = transform.parent.gameObject;
		int ii = 0;
	
			for(ii=0; ii<numAsteroid; ii++) {
				Vector3 pos = new Vector3(transform.position.x+Random.Range(-randomSeed, randomSeed), transform.position.y+Random.Range(-randomSeed, randomSeed), 0);
				
				GameObject asteroidObj = (GameObject)Instantiate(asteroidPre, pos, transform.rotation);
				
				if (objFlag) {
					asteroidObj.transform.parent = emitterObj.transform;
				}
				else {
					asteroidObj.transform.parent = parentObj.transform;
				}
			}
		Vector3 movedPos = new Vector3(transform.position.x, transform.position.y, 0.1f);
		transform.position = movedPos;
	}
	
		// Update is called once per frame
	void Update () {

	}
}
