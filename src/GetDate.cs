using UnityEngine;
using System.Collections;
using MiniJSON;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Fetches the leaderboard and fills both the text columns and the scroll list.
/// </summary>
public class GetDate : MonoBehaviour {
    public Text RankPText;
    public Text RankSText;
    string tmpPlayer;
    string tmpScore;

    public GameObject scrollContent;

    // Use this for initialization
    void Start () {
        StartCoroutine(GetTop5());	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void GetRanking()
    {
        StartCoroutine(GetTop5());
    }

    IEnumerator GetTop5()
    {
        tmpPlayer = string.Empty;
        tmpScore = string.Empty;
        Debug.Log("start");

        string url = "http://scores.example/sg1/script/sg1oput.php";
        WWW result = new WWW(url);

        yield return result;

        string myName = PlayerPrefs.GetString("name");

        Debug.Log(result.text);

        // Expects a JSON array of objects that each have "name" and "highscore"; a failed download
        // or other text leaves the old list as it is.
        IList json = (IList)Json.Deserialize(result.text);
        if (json == null) {
            yield break;
        }

        // The old rows are cleared only after the download finishes, so the previous list stays on
        // screen while waiting.
        scrollContent.GetComponent<ScrollController>().DestroyAllNode();
        
        //1番目に処理
        int count = 1;
        // Rank starts at 1 and follows the order the server returns.
        foreach (IDictionary item in json)
        {
            tmpPlayer += item["name"] + "\n";
            tmpScore += item["highscore"] + "\n";

            string tmpName = string.Empty + item["name"];
            string tmpHighscore = string.Empty + item["highscore"];

            // Rows matching the name saved in PlayerPrefs use CreateNode2 so the player's own
            // entry shows differently.
            if (myName == tmpName)
            {
                // int.Parse throws when highscore is not an integer string, and the rows after it
                // are not added.
                scrollContent.GetComponent<ScrollController>().CreateNode2(tmpName, int.Parse(tmpHighscore), count);
            }
            else {
                scrollContent.GetComponent<ScrollController>().CreateNode(tmpName, int.Parse(tmpHighscore), count);
            }
            count++;


        }
        RankPText.text = tmpPlayer;
        RankSText.text = tmpScore;
    }
}
