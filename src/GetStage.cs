/*
 * Downloads the stage table as JSON and stores each entry as a four-int row of stage, snum,
 * pattern and num. It answers lookups of the pattern or number for a stage and snum pair. The
 * table starts empty, so lookups return 0 until a fetch finishes; Start and ExeGetStage both start
 * a fetch.
 */
using UnityEngine;
using System.Collections;
using MiniJSON;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Text.RegularExpressions;

public class GetStage : MonoBehaviour {
    public Text RankPText;
    public Text RankSText;
    string tmpPlayer;
    string tmpScore;

    public GameObject scrollContent;

    //登場する敵一覧
    public GameObject[] enemyPreList;

    //stage,snum[無印つまり雑魚敵の数]タイプ,number
    public int[][] stageArray = new int[44][];

    // Use this for initialization
    void Start() {
        StartCoroutine(GetStage1());
    }

    // Update is called once per frame
    void Update() {

    }

    //敵のプレハブ
    public GameObject GetEnemyPre(int num) {

        // num must be a valid index into enemyPreList.
        return enemyPreList[num];

    }

    public int GetPattern(int stage, int num) {

        // Returns the first match: for the row (1, 2, 5, 8), stage 1 and num 2 give 5; null rows
        // are skipped.
        for (var i = 0; i < stageArray.Length; i++) {
            if (stageArray[i] != null && stageArray[i][0] == stage && stageArray[i][1] == num) {
                return stageArray[i][2];
            }
        }

        return 0;
    }

    public int GetNumber(int stage, int num) {
        for (var i = 0; i < stageArray.Length; i++) {
            if (stageArray[i] != null && stageArray[i][0] == stage && stageArray[i][1] == num) {
                return stageArray[i][3];
            }
        }
        return 0;
    }

    public void ExeGetStage() {
        StartCoroutine(GetStage1());
    }

    IEnumerator GetStage1() {
        tmpPlayer = string.Empty;
        tmpScore = string.Empty;

        string url = "http://scores.example/sg1/script/sg1fwrite.php";
        WWW result = new WWW(url);

        yield return result;

        //jsonから取り出すまでの手間

        Regex re = new Regex(@"^\d.+?\n", RegexOptions.Singleline);
        // Without Multiline, ^ matches only the start of the text, so this strips only a first
        // line that begins with a digit, such as a lone 3 followed by a newline.
        string output = re.Replace(result.text, string.Empty);

        Debug.Log(result.text);
        Debug.Log(output);


        IList json = (IList)Json.Deserialize(output);

        //1番目に処理
        int count1 = 0;
        foreach (IDictionary item in json) {
            // The values are cast to string before parsing, so the reply must give them as quoted
            // strings.
            int stage = int.Parse((string)item["stage"]);
            int snum = int.Parse((string)item["snum"]);
            int pattern = int.Parse((string)item["pattern"]);
            int num = int.Parse((string)item["num"]);

            stageArray[count1] = new int[] { stage, snum, pattern, num };

            count1++;
        }
        // Rows fill from index 0 again on each fetch; those after a shorter reply are emptied.
        System.Array.Clear(stageArray, count1, stageArray.Length - count1);
    }
}
