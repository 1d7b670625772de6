/*
 * Spawns numAsteroid copies of one prefab at random points within ±randomSeed of this object. Each
 * copy is parented to the Emitter object when objFlag is set, or to this object's parent
 * otherwise. Afterwards the maker moves to z 0.1.
 */
using UnityEngine;


public class asteroidMaker : MonoBehaviour {
	public GameObject asteroidPre;
	public int numAsteroid;
	GameObject emitterObj;
	
	public bool objFlag;
	
	public float randomSeed = 2f;
	

	
	void Start () {
		emitterObj = GameObject.Find("Emitter");
		
		// Needs a parent; the non-Emitter branch attaches spawned asteroids to it.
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
