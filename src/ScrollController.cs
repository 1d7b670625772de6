/*
 * Builds ranking rows as children of this object from one of two row prefabs, fills in their name,
 * score and rank texts, and can remove all rows.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollController : MonoBehaviour {
	public GameObject nodeObj;
	public GameObject nodeObj2;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void CreateNode( string userName, int userScore, int userRank ) {
		GameObject go = Instantiate<GameObject>(nodeObj);
		// false keeps the prefab's local layout values under the new parent instead of keeping its
		// world position.
		go.transform.SetParent(this.transform, false);
		// The prefab needs children named UserNameText, UserScoreText and UserRankText, each with
		// a Text component.
		go.transform.Find ("UserNameText").GetComponent<Text>().text = userName;
		go.transform.Find ("UserScoreText").GetComponent<Text>().text = (string.Empty + userScore);
		go.transform.Find ("UserRankText").GetComponent<Text>().text = (string.Empty + userRank);
	}
	
	/// <summary>
	/// Same as CreateNode but with the nodeObj2 prefab.
	/// </summary>
	public void CreateNode2( string userName, int userScore, int userRank ) {
		GameObject go = Instantiate<GameObject>(nodeObj2);
		go.transform.SetParent(this.transform, false);
		go.transform.Find ("UserNameText").GetComponent<Text>().text = userName;
		go.transform.Find ("UserScoreText").GetComponent<Text>().text = (string.Empty + userScore);
		go.transform.Find ("UserRankText").GetComponent<Text>().text = (string.Empty + userRank);
	}
	
	public void DestroyAllNode() {
		foreach (Transform child in this.transform) {
			// Destroy runs at the end of the frame, so the children stay in place while this loop
			// walks them.
			Destroy(child.gameObject);
		}
	}
}
