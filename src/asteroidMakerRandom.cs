/*
 * Like asteroidMaker, but picks one prefab at random from asteroidPre and uses it for the whole
 * batch, placed and parented the same way.
 */
using UnityEngine;


public class asteroidMakerRandom : MonoBehaviour {
	public GameObject[] asteroidPre;
	public int numAsteroid;
	GameObject emitterObj;
	
	public bool objFlag;
	
	public float randomSeed = 2f;
	

	
	void Start () {
		emitterObj = GameObject.Find("Emitter");
		
		// The int overload of Random.Range leaves out the upper bound, so any array index can come
		// out; an empty array throws here.
		int num = Random.Range(0, asteroidPre.Length);
		
		GameObject parentObj = transform.parent.gameObject;
		int ii = 0;
	
			for(ii=0; ii<numAsteroid; ii++) {
				Vector3 pos = new Vector3(transform.position.x+Random.Range(-randomSeed, randomSeed), transform.position.y+Random.Range(-randomSeed, randomSeed), 0);
				
				GameObject asteroidObj = (GameObject)Instantiate(asteroidPre[num], pos, transform.rotation);
				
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
