/*
 * Coordinates the game's screens and runs: each public method turns UI panels on or off, and the
 * run methods also drive the Emitter, Score, music, sound effects and ads, which are looked up by
 * object name on every call. GameStart spawns the player; GameOver, GameOver2, stageClear and
 * pauseRestart end a run, and pauseGame toggles Time.timeScale. IsPlaying infers the play state
 * from the same panel flags these methods set.
 */
using UnityEngine;
using UnityEngine.UI;


public class Manager : MonoBehaviour {
    public GameObject player;
    /// <summary>
    /// Holds the player spawned by the latest GameStart; PlayerSubWeaponShot needs it set.
    /// </summary>
    private GameObject playerObj;

    public GameObject title;
    public GameObject scoreBoard;
    public GameObject highScoreCanvas;
    public GameObject gameOver;
    public GameObject sendScore;
    public GameObject playingUI;

    public GameObject BGM;

    public GameObject PauseUI;

    public GameObject ClearUI;

    public GameObject StageSelect; //ゲーム画面復帰確認用


    /// <summary>
    /// Only pauseGame flips this; it is true exactly while pauseGame has set the time scale to 0.
    /// </summary>
    private bool pauseFlag;

    public GameObject subReady;

    //広告用
    public GameObject admob;

    public GameObject myScoreUI;

    void Start () {
		
	}
	
    public void GameStartSame()
    {
        GameStart(GameObject.Find("Emitter").GetComponent<Emitter>().GetStageNum());
    }
    public void GameStart(int num) {
        // The wave is reset before the stage number changes, and the background, music and wave
        // cleanup below then follow the new number.
        GameObject.Find("Emitter").GetComponent<Emitter>().resetWave();
        GameObject.Find("Emitter").GetComponent<Emitter>().SetStageNum(num); //下手に遷移しないように・・
        playingUI.SetActive(true);

        // Refills the HP bar to 10 for the new run.
        GameObject.Find("HPSlider").GetComponent<Slider>().value = 10.0f;//HPリセット

        //ここでBackのマテリアルを指定する        
        GameObject.Find("Back").GetComponent<Background>().SetMaterial(num);
        GameObject.Find("bgm").GetComponent<bgm>().playSound(num);

        title.SetActive(false);
        scoreBoard.SetActive(false);
        gameOver.SetActive(false);
        StageSelect.SetActive(false);


        AdMobManager.instance.hide();

        GameObject.Find("Emitter").GetComponent<Emitter>().destroyWave();
        GameObject.Find("Score GUI").GetComponent<Score>().DisplayMyScore(true);

        // The player is spawned last, at the prefab's own position and rotation.
        playerObj = (GameObject)Instantiate(player, player.transform.position, player.transform.rotation);
    }

    public void GameOver() {        

        playingUI.SetActive(false);
        gameOver.SetActive(true);
        GameObject.Find("Emitter").GetComponent<Emitter>().resetWave();
        GameObject.Find("Score GUI").GetComponent<Score>().DisplayMyScore(false); //自身のスコア非表示

        GameObject.Find("GameOverPanel").GetComponent<fade>().FadeIn();
        AdMobManager.instance.show();
        BGM.GetComponent<bgm>().stopSound(GameObject.Find("Emitter").GetComponent<Emitter>().GetStageNum());
        GameObject.Find("Sound").GetComponent<soundManager>().playSound(1);

        // The score is read before Save and SetScore(0) below, which would otherwise make it show
        // 0.
        int score = GameObject.Find("Score GUI").GetComponent<Score>().GetScore();
        Text scoreText = GameObject.Find("currentHighScore").GetComponent<Text>();

        scoreText.text = "Score " + score;

        FindObjectOfType<Score>().Save();
        FindObjectOfType<Score>().SetScore(0);

    }

    //ゲームオーバー そして　戻るでタイトルに戻る機能用
    public void GameOver2()
    {
        
        // pauseGame toggles: reached while paused, this resumes time at scale 1 and hides PauseUI.
        pauseGame();

        playingUI.SetActive(false);
        GameObject.Find("Emitter").GetComponent<Emitter>().resetWave();

        //ここにプレイヤー削除処理をそして　スコアリセット処理・・
        GameObject.Find("Score GUI").GetComponent<Score>().DisplayMyScore(false); //自身のスコア非表示
        // Looks the player up by the name Instantiate gives the clone, so a live player must
        // exist.
        GameObject.Find("Player(Clone)").GetComponent<Player>().DestroyPlayer();

        GameObject.Find("Score GUI").GetComponent<Score>().SetScore(0);
        BGM.GetComponent<bgm>().stopSound(GameObject.Find("Emitter").GetComponent<Emitter>().GetStageNum()); //bgmもここでは無いと困る

        Score score = FindObjectOfType<Score>();
        score.SetScore(0);

        returnToTitle();

    }

    /// <summary>
    /// True only when all seven listed panels are hidden; PauseUI is not checked, so a paused run
    /// still counts as playing.
    /// </summary>
    public bool IsPlaying() {
        //もしすべてがある条件だったらプレイ中ということにしてみましょう・・
        if (title.activeSelf == false &&
            scoreBoard.activeSelf == false &&
            gameOver.activeSelf == false &&
            sendScore.activeSelf == false &&
            ClearUI.activeSelf == false &&
            StageSelect.activeSelf == false &&
            myScoreUI.activeSelf == false)
        {

            return true;
        }
        return false;

    }


    public void showScoreBoard() {
        scoreBoard.SetActive(true);
        title.SetActive(false);
        myScoreUI.SetActive(false);

    }

    /// <summary>
    /// Shows only the title panel and brings the ad back.
    /// </summary>
    public void returnToTitle() {
        title.SetActive(true);
        scoreBoard.SetActive(false);
        gameOver.SetActive(false);
        sendScore.SetActive(false);
        ClearUI.SetActive(false);
        playingUI.SetActive(false);
        StageSelect.SetActive(false);
        myScoreUI.SetActive(false);
        AdMobManager.instance.show();
    }

    public void ShowStageSelect() {
        title.SetActive(false);
        scoreBoard.SetActive(false);
        gameOver.SetActive(false);
        sendScore.SetActive(false);
        ClearUI.SetActive(false);
        playingUI.SetActive(false);
        StageSelect.SetActive(true);
        myScoreUI.SetActive(false);
    }

    public void ShowMyScoreUI() {
        title.SetActive(false);
        scoreBoard.SetActive(false);
        gameOver.SetActive(false);
        sendScore.SetActive(false);
        ClearUI.SetActive(false);
        playingUI.SetActive(false);
        StageSelect.SetActive(false);
        myScoreUI.SetActive(true);
    }

    /// <summary>
    /// Hides the title and score panels and fills the send form with the stored high score as text.
    /// </summary>
    public void showSendScore() {
        title.SetActive(false);
        scoreBoard.SetActive(false);
        gameOver.SetActive(false);
        sendScore.SetActive(true);
        myScoreUI.SetActive(false);
        int highscore = GameObject.Find("Score GUI").GetComponent<Score>().GetHighScore();

        sendScore.GetComponent<sendscore>().SetHighscoreText("" +highscore);

    }

    //ポーズを使用するために作ってみた
    public void pauseGame() {
        // A time scale of 0 stops physics and scaled waits such as WaitForSeconds, which freezes
        // the enemy coroutines until the game resumes.
        if (!pauseFlag) {
            Time.timeScale = 0;
            pauseFlag = true;
            PauseUI.SetActive(true);
            return;
        }
        else {
            PauseUI.SetActive(false);
            Time.timeScale = 1;
            pauseFlag = false;
            return;
        }
    }

    public void pauseRestart() {
        // Unpauses first so the new run starts at normal speed with PauseUI hidden.
        pauseGame();
        GameObject.Find("Player(Clone)").GetComponent<Player>().DestroyPlayer();
        GameObject.Find("Score GUI").GetComponent<Score>().SetScore(0);
        BGM.GetComponent<bgm>().stopSound(GameObject.Find("Emitter").GetComponent<Emitter>().GetStageNum());
        // Restarts the stage number the Emitter still holds.
        GameStartSame();
    }

    public void PlayerSubWeaponShot(int num) {
        // Requires an earlier GameStart, which sets playerObj.
        playerObj.GetComponent<Player>().SubWeaponShot(num);
    }

    public void SetSubReady(bool flag) {
        subReady.SetActive(flag);
    }

    //ステージクリア
    public void stageClear() {
        // Shows the clear panel and stops the stage music; as in GameOver, the score is read
        // before it is saved and zeroed.
        ClearUI.SetActive(true);
        GameObject.Find("ClearPanel").GetComponent<fade>().FadeIn();
        BGM.GetComponent<bgm>().stopSound(GameObject.Find("Emitter").GetComponent<Emitter>().GetStageNum());

        GameObject.Find("Score GUI").GetComponent<Score>().DisplayMyScore(false);

        GameObject.Find("Sound").GetComponent<soundManager>().playSound(2);

        int score = GameObject.Find("Score GUI").GetComponent<Score>().GetScore();
        Text scoreText = GameObject.Find("clearScore").GetComponent<Text>();

        scoreText.text = "Score " + score;

        // The player is destroyed here, so a later restart must go through GameStart to spawn a
        // new one.
        GameObject.Find("Player(Clone)").GetComponent<Player>().DestroyPlayer();

        AdMobManager.instance.show();
        FindObjectOfType<Score>().Save();
        FindObjectOfType<Score>().SetScore(0);
    }
	// Update is called once per frame
	void Update () {
	
	}
}
