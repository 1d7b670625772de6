/*
 * Posts the player's name and high score to a server in two requests. The first fetches a session
 * key and any cookie. The second posts the stored uuid, the name passed through the AES component,
 * the high score already encrypted by Score, and that key, with the cookie attached. On success
 * the name is saved in PlayerPrefs and the Manager returns to the title.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Text;

public class DBAccess: MonoBehaviour{
	Dictionary<string, string> headers = new Dictionary<string,string>();
	GameObject inputObject;

	public InputField inputField;
	string sKy = "REPLACE_WITH_32_CHARACTER_KEY___";
	string sIV = "REPLACE_WITH_32_CHARACTER_IV____";
	string uuid = "uuid";
	Hashtable hs;
	AES aesObject;

	// Use this for initialization
	void Start () {
		aesObject = GameObject.Find ("AESObject").GetComponent<AES> ();
	}
	
	public IEnumerator postHighScore(){
		Debug.Log ("post");
		string highScore = FindObjectOfType<Score> ().GetHighScoreEncrypt ();
		string session_url = "http://game-server.example/sg1/script/sg1ss.php";
		WWW result_session;
		// headers can only hold a cookie left from an earlier exchange. The WWW constructor that
		// takes headers sends a POST, so the dummy tmp field gives that request a body.
		if (headers.Count > 0) {
			Debug.Log("heders exist");
			WWWForm form1 = new WWWForm ();
			form1.AddField ("tmp", string.Empty);
			result_session = new WWW (session_url, form1.data, headers);
		} else {
			result_session = new WWW (session_url);
		}

		yield return result_session;

		if (result_session.error != null) {
			Debug.Log (result_session.error);
			yield break;
		}
		Debug.Log ("session received");

		if (result_session.responseHeaders.ContainsKey("SET-COOKIE")) {
			string tmp = result_session.responseHeaders["SET-COOKIE"];
			Debug.Log("cookie received");
			headers.Clear();
			headers.Add("COOKIE", tmp);
		}

		string eUuidString = PlayerPrefs.GetString(uuid);

		Debug.Log (inputField.text);
		Debug.Log (highScore);

		string url = "http://game-server.example/sg1/script/sg1dbpst.php";
		WWWForm form = new WWWForm ();
		form.AddField ("uuid", eUuidString);
		form.AddField ("name", aesObject.EncryptRJ256(sKy, sIV, inputField.text));
		form.AddField ("highscore", highScore);
		form.AddField ("key", result_session.text);
		WWW www = new WWW (url, form.data, headers);
		yield return www;
		{
			// headers is cleared after the post whether it failed or not, so a later call normally
			// opens its session without a cookie.
			headers.Clear();
			if (www.error != null) {
				Debug.Log (www.error);
			} else { 
				Debug.Log ("Succeed");
				Debug.Log (www.text);
				PlayerPrefs.SetString("name", inputField.text);
				PlayerPrefs.Save();
				GameObject.Find("Manager").GetComponent<Manager>().returnToTitle();
			}
		}
	}

	public void OnClick(){
		StartCoroutine (postHighScore ());
		Debug.Log ("onclick Succeed");
	}
}
