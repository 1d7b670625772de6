/*
 * These tests drive a freshly built scene through its menus, stages, game over, clear, pause, the
 * ad flag and the JSON sample. Each test sends messages to named objects the way button presses
 * would, and advances frames with Program.Wait. It then checks which panels are active, which
 * AudioSources play, Time.timeScale, the saved PlayerPrefs and which objects exist. Play's
 * constructor clears PlayerPrefs and rebuilds the scene, so no test depends on another.
 */
using System.Linq;
using GoogleMobileAds.Common;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The menus, stages, game over, clear, pause, the banner and the json sample.</summary>
public class FlowTests : Play {
	[Fact]
	public void GameStartSetsUpTheStageAndDestroysTheOldWave() {
		// Waiting half a second lets stage 0's first wave of four Enemy objects appear; pausing
		// and then GameOver2 returns to the title, so stage 1 can be started over a wave that is
		// still alive.
		Begin(0);
		Program.Wait(0.5f);
		Assert.Equal(4, Count<Enemy>());
		Click("Manager", "pauseGame");
		Click("Manager", "GameOver2");
		Begin(1);

		Assert.Equal(1, Get<Emitter>("Emitter").GetStageNum());
		Assert.Equal(10f, Get<Slider>("HPSlider").value);
		Assert.Same(Get<Background>("Back").textures[1], Get<Renderer>("Back").material.mainTexture);
		Assert.True(Sounds("bgm")[1].isPlaying);
		// Filtering the five panels by activeSelf and comparing with a one-element array checks
		// that playingUI is the only one shown, not just that it is shown.
		Assert.Equal(new[] { Manager.playingUI }, new[] { Manager.title, Manager.scoreBoard, Manager.gameOver, Manager.StageSelect, Manager.playingUI }.Where(p => p.activeSelf));
		// Starting a stage leaves DummyClient.Shown false, while game over, clear and returning to
		// the title set it.
		Assert.False(DummyClient.Shown);
		Assert.NotNull(GameObject.Find("OwnScore"));
		Assert.NotNull(GameObject.Find("Player(Clone)"));
		// No Enemy remains from stage 0 and stage 1's first wave holds one Enemy_ac, so the old
		// wave was destroyed rather than mixed in.
		Assert.Equal(0, Count<Enemy>());
		Assert.Equal(1, Count<Enemy_ac>());
	}

	[Fact]
	public void RetryStartsTheSameStageAgain() {
		Begin(1);
		// With hp at 1, the single enemy bullet from HitPlayer ends the run and removes the
		// player.
		Player.hp = 1;
		HitPlayer();
		Assert.Null(GameObject.Find("Player(Clone)"));
		Click("Manager", "GameStartSame");
		Assert.Equal(1, Get<Emitter>("Emitter").GetStageNum());
		Assert.True(Sounds("bgm")[1].isPlaying);
		Assert.Equal(10, Player.hp);
		Assert.False(Manager.gameOver.activeSelf);
	}

	[Fact]
	public void WavesComeInOrderUntilTheStageIsClear() {
		Begin(0);
		Player.hp = 1000;
		var seen = new System.Collections.Generic.List<string>();
		// The loop runs at most 60 * 90 = 5400 frames and stops as soon as ClearUI shows; on each
		// frame it records a type the first time any live object of that type exists, so seen ends
		// up in order of first appearance.
		for (int frame = 0; frame < 60 * 90 && !Manager.ClearUI.activeSelf; frame++) {
			foreach (string type in new[] { "Enemy", "Enemy2", "asteroid" }) {
				if (!seen.Contains(type) && Object.FindObjectsOfType<MonoBehaviour>().Any(b => b.GetType().Name == type)) seen.Add(type);
			}
			Program.Wait(0f);
		}
		// The clear screen's text is checked against the saved highScore, read after the loop.
		int score = PlayerPrefs.GetInt("highScore");

		Assert.True(Manager.ClearUI.activeSelf);
		Assert.Equal(new[] { "Enemy", "Enemy2", "asteroid" }, seen);
		Assert.Equal("Score " + score, TextOf("clearScore"));
		Assert.True(Sounds("Sound")[2].isPlaying);
		Assert.False(Sounds("bgm")[0].isPlaying);
		Assert.Null(GameObject.Find("Player(Clone)"));
		Assert.True(DummyClient.Shown);
		Assert.Equal(0, Score.GetScore());
		// After 1.1 more seconds the panel's alpha is expected to have reached full 1.
		Program.Wait(1.1f);
		Assert.Equal(1f, Get<Image>("ClearPanel").color.a);
	}

	[Fact]
	public void GameOverWhenHpRunsOut() {
		Begin(0);
		Score.AddPoint(500);
		// One frame lets the added 500 points take effect before the game-over save reads them.
		Program.Wait(0f);
		Player.hp = 1;
		HitPlayer();

		Assert.True(Manager.gameOver.activeSelf);
		Assert.False(Manager.playingUI.activeSelf);
		Assert.Equal("Score 500", TextOf("currentHighScore"));
		Assert.False(Sounds("bgm")[0].isPlaying);
		Assert.True(Sounds("Sound")[1].isPlaying);
		Assert.True(DummyClient.Shown);
		// Game over saved 500 as both the stored int and the high score, then reset the current
		// score to 0.
		Assert.Equal(500, PlayerPrefs.GetInt("highScore"));
		Assert.Equal(500, Score.GetHighScore());
		Assert.Equal(0, Score.GetScore());
		Program.Wait(1.1f);
		Assert.Equal(1f, Get<Image>("GameOverPanel").color.a);
	}

	[Fact]
	public void PauseStopsTimeUntilResumed() {
		Begin(0);
		Program.Wait(0.5f);
		Click("Manager", "pauseGame");
		// The position is captured after pausing, so a 1-second wait at timeScale 0 must leave it
		// unchanged.
		Vector3 before = Object.FindObjectOfType<Enemy>().transform.position;
		Program.Wait(1f);

		Assert.True(Manager.PauseUI.activeSelf);
		Assert.Equal(before, Object.FindObjectOfType<Enemy>().transform.position);
		Click("Manager", "pauseGame");
		Assert.False(Manager.PauseUI.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Program.Wait(0.5f);
		Assert.NotEqual(before, Object.FindObjectOfType<Enemy>().transform.position);
		// The Pause object answers pauseGame too, and it sets timeScale to 0.
		Click("Pause", "pauseGame");
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void PauseMenuRestartsOrReturnsToTitle() {
		Begin(1);
		Score.AddPoint(300);
		GameObject first = GameObject.Find("Player(Clone)");
		Click("Manager", "pauseGame");
		Click("Manager", "pauseRestart");

		// Alive searches every live Transform, so false means the old player was destroyed and the
		// one found next was newly spawned.
		Assert.False(Alive(first));
		Assert.NotNull(GameObject.Find("Player(Clone)"));
		Assert.Equal(0, Score.GetScore());
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Sounds("bgm")[1].isPlaying);

		Click("Manager", "pauseGame");
		Click("Manager", "GameOver2");
		Assert.True(Manager.title.activeSelf);
		Assert.False(Manager.PauseUI.activeSelf || Manager.playingUI.activeSelf);
		Assert.Null(GameObject.Find("Player(Clone)"));
		Assert.False(Sounds("bgm")[1].isPlaying);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void PanelsShowTheirScores() {
		Score.AddPoint(700);
		Program.Wait(0f);
		// Saving makes 700 the stored high score that the panels below read.
		Score.Save();

		Click("Manager", "showScoreBoard");
		Assert.Equal(new[] { Manager.scoreBoard }, Panels());
		Click("Manager", "ShowStageSelect");
		Assert.Equal(new[] { Manager.StageSelect }, Panels());
		Click("Manager", "ShowMyScoreUI");
		Click("MyScore", "UpdateScore");
		Assert.Equal(new[] { Manager.myScoreUI }, Panels());
		Assert.Equal("700", TextOf("HsText"));
		Assert.Equal("700", TextOf("DhsText"));
		Click("Manager", "showSendScore");
		Assert.Equal(new[] { Manager.sendScore }, Panels());
		Assert.Equal("700", TextOf("SendHighText"));
		Click("Manager", "returnToTitle");
		Assert.Equal(new[] { Manager.title }, Panels());
		Assert.True(DummyClient.Shown);
	}

	/// <summary>
	/// Lists all nine panels and keeps the active ones in that order, so comparing with a
	/// one-element array proves exactly one panel is shown.
	/// </summary>
	static GameObject[] Panels() {
		Manager m = Manager;
		return new[] { m.title, m.StageSelect, m.scoreBoard, m.myScoreUI, m.sendScore, m.playingUI, m.PauseUI, m.gameOver, m.ClearUI }.Where(p => p.activeSelf).ToArray();
	}

	[Fact]
	public void JsonLogsTheSampleResource() {
		var log = new System.IO.StringWriter();
		System.IO.TextWriter error = System.Console.Error;
		// Console.Error is swapped for a StringWriter to capture what the scene logs while it
		// builds and runs one frame; the finally block restores it even if the build throws.
		System.Console.SetError(log);
		try {
			GameScene.Build();
			Program.Wait(0f);
		}
		finally {
			System.Console.SetError(error);
		}
		// Removing "\r" makes the match independent of the platform's line endings.
		Assert.Contains("Taro\n24\nA\n", log.ToString().Replace("\r", ""));
	}
}
