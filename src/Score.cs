/*
 * Tracks the current score, the all-time best (highScoreFame) and a daily best (highScore), and
 * stores them in PlayerPrefs. The daily best is also saved AES-encrypted through the AES component
 * and read back from that encrypted copy. Start makes sure an encrypted uuid exists and then runs
 * Initialize. Initialize reloads the stored values and zeroes the daily best when the stored day
 * is before today. AddPoint also levels up the Player and sets its bullet and shotDelay.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class Score : MonoBehaviour {
	public GUIText scoreGUIText;
	public GUIText highScoreGUIText;
	
	public Text text;
	public Text highscoreText;
	public Text highscoreDailyText;
	
	public GameObject myGameObj;
	
	int score;
	int highScore;
	int currentHighScore;
	int highScoreFame;
	DateTime day;
	
	string highScoreKey = "highScore";
	string highScoreStringKey = "highScoreString";
	string highScoreFameKey = "highScoreFame";
	string dayKey =  "day";
	
	string uuid = "uuid";
	
	/// <summary>
	/// Score thresholds indexed by player.level: level 1 needs a score above 2000 to reach level 2.
	/// Six entries make 6 the top level.
	/// </summary>
	int[] LevelUP = {0, 2000, 6000, 12000, 20000, 30000};
	
	// Level delay
	float[] levelDelay = {0.2f, 0.2f, 0.2f, 0.2f, 0.2f, 0.25f};
	
	string sKy = "YOUR-32-CHARACTER-AES-KEY-HERE!!";
	string sIV = "YOUR-32-CHARACTER-AES-IV-HERE!!!";
	
	AES aesObject;
	
	// Use this for initialization
	void Start () {
		aesObject = GameObject.Find("AESObject").GetComponent<AES>();
		
		
		string returnEKey = PlayerPrefs.GetString(uuid);
		
		string returnDKey = aesObject.DecryptRJ256(sKy, sIV, returnEKey);
		
		Debug.Log ("uuid e:"+returnEKey);
		Debug.Log ("uuid d:"+returnDKey);
		
		// An empty decrypt result is taken to mean no uuid exists yet, so a new GUID is encrypted
		// and stored.
		if (returnDKey == string.Empty ) {
			Debug.Log ("kara");
			
			Guid uuidObj = Guid.NewGuid();
			
			string uuidStrA = uuidObj.ToString();
			
			string uuidStrAEnc = aesObject.EncryptRJ256(sKy, sIV, uuidStrA);
			
			Debug.Log ("new key:" + uuidObj.ToString());
			Debug.Log ("new key d:" + uuidStrAEnc);
			
			PlayerPrefs.SetString(uuid, uuidStrAEnc);
		}
		else {
			Debug.Log ("not empty");
		}
		
		Initialize();
		
	}
	
	// Update is called once per frame
	void Update () {
		// Both bests follow the live score every frame; they are written to storage only by Save
		// or Save2.
		if (highScore < score) {
			highScore = score;
		}
		
		if (highScoreFame < score) {
			highScoreFame = score;
		}

		text.text = "  S: " + score.ToString ();
		highscoreText.text = "HS: " + highScoreFame.ToString();
		highscoreDailyText.text = "DH: "+ highScore.ToString();
	}
	
	void Initialize() {
		score = 0;
		highScore = GetHighScore();
		highScoreFame = GetHighScoreFame();
		day = GetDay();
		
		Debug.Log("day:"+day);
		
		// A stored day before today means a new day, so the daily best goes to 0 and is saved with
		// today's date.
		int ret = DateTime.Compare(day, DateTime.Today);
		if (ret < 0 ) {
			highScore = 0;
			Save2();
		}
		
	}
	
	public void AddPoint(int point) {
		score += point;
		
		Player player = FindObjectOfType<Player>();
		if(player == null) {
			return;
		}
		
		//MAX
		if (player.level == (LevelUP.Length)) {
			return;
		}
		
		// Raises at most one level per call. From level 1 with score 2500: level becomes 2, bullet
		// becomes bullet2[1], and the delay becomes levelDelay[1] = 0.2, minus kinsetuBonus if
		// kinsetuFlag is set.
		if ( LevelUP[player.level] < score) {
			player.level ++;
			Spaceship spaceship = player.getSpaceship();
			
			spaceship.bullet = spaceship.bullet2[(player.level-1)];
			
			float delayTmp = levelDelay[(player.level-1)];
			if (player.kinsetuFlag) {
				delayTmp = delayTmp-player.kinsetuBonus;
			}
			spaceship.shotDelay = delayTmp;
		}
		
	}
	
	public int GetScore() {
		return score;
	}
	
	public void SetScore(int inputScore) {
		score = inputScore;
	}
	
	public int GetCurrentHighScore() {
		return currentHighScore;
	}
	
	public void DisplayMyScore(bool flag) {
		myGameObj.SetActive(flag);
	}
	
	public void Save() {
		string highScoreStr = highScore.ToString();
				
		PlayerPrefs.SetInt(highScoreKey, highScore);
		
		string highScoreEncStr = aesObject.EncryptRJ256(sKy, sIV, highScoreStr);
		Debug.Log ("暗号化:"+highScoreEncStr);
		PlayerPrefs.SetString(highScoreStringKey, highScoreEncStr);
		
		PlayerPrefs.SetInt(highScoreFameKey, highScoreFame);
		
		string tmpStr = DateTime.Today.ToString();
		Debug.Log("tmpStr:"+tmpStr);
		PlayerPrefs.SetString(dayKey, tmpStr);
		
		PlayerPrefs.Save();
		
		currentHighScore = highScore;
		
		// Reloads everything and resets score to 0 after storing.
		Initialize();
	}
	
	public void Save2() {
		string highScoreStr = highScore.ToString();
				
		PlayerPrefs.SetInt(highScoreKey, highScore);
		
		string highScoreEncStr = aesObject.EncryptRJ256(sKy, sIV, highScoreStr);
		PlayerPrefs.SetString(highScoreStringKey, highScoreEncStr);
		
		PlayerPrefs.SetInt(highScoreFameKey, highScoreFame);
		
		string tmpStr = DateTime.Today.ToString();
		PlayerPrefs.SetString(dayKey, tmpStr);
		
		PlayerPrefs.Save();
	}
	
	// return highscore of day
	public int GetHighScore () {
		// Loads the plain int into the field as a side effect, but the value returned is the one
		// decrypted from the string key, or 0 if it won't parse.
		highScore = PlayerPrefs.GetInt(highScoreKey, 0);
		
		string decryptText;
		string decryptString;
		int ret = 0;
		
		decryptString = PlayerPrefs.GetString(highScoreStringKey);
		decryptText = aesObject.DecryptRJ256(sKy, sIV, decryptString);
		
		Debug.Log("複合前:"+decryptString);
		Debug.Log ("decrypt score");
		Debug.Log("dText:"+decryptText);
		if (Int32.TryParse(decryptText, out ret) ) {
			Debug.Log (ret);
			return ret;
		}
		else {
			Debug.Log ("score ha 0");
			return 0;
		}
	}
	
	public int GetHighScoreFame() {
		return PlayerPrefs.GetInt(highScoreFameKey, 0);
	}
	
	public DateTime GetDay() {
		string tmpStr = PlayerPrefs.GetString(dayKey);
		
		// Without a stored day, today is returned, so Initialize sees no earlier day and keeps the
		// loaded daily best.
		if (tmpStr == null || tmpStr == string.Empty) {
			Debug.Log ("GetDay 1");
			return DateTime.Today;
		}
		else {
			Debug.Log ("GetDay 2");
			day = DateTime.Parse(tmpStr);
			return day;
		}
	}
	
	public string GetHighScoreEncrypt() {
		string highScoreStr = PlayerPrefs.GetString(highScoreStringKey, string.Empty);
		if(highScoreStr == string.Empty) {
			return string.Empty;
		}
		
		return highScoreStr;
		
	}
}
