/*
 * These tests check the score text, what Save writes to PlayerPrefs, the daily reset and the
 * encrypted device id, each on a newly built scene. The AES component on AESObject encrypts and
 * decrypts the stored strings with the key and IV below.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>Scores on screen and saved, the daily reset, the device id.</summary>
public class ScoreTests : Play {
	/// <summary>
	/// Key and IV with which the stored strings decrypt correctly in these tests.
	/// </summary>
	const string Key = "YOUR-32-CHARACTER-AES-KEY-HERE!!";
	const string IV = "YOUR-32-CHARACTER-AES-IV-HERE!!!";

	static AES Aes => Get<AES>("AESObject");

	[Fact]
	public void ScoresShowAndTheDailyHighIsSavedPlainAndEncrypted() {
		Score.AddPoint(1200);
		Program.Wait(0f);
		// The current score is shown with two leading spaces.
		Assert.Equal("  S: 1200", Score.text.text);
		Assert.Equal("HS: 1200", TextOf("HighScoreText"));
		Assert.Equal("DH: 1200", TextOf("DailyHighText"));

		Score.Save();
		Assert.Equal(1200, PlayerPrefs.GetInt("highScore"));
		// highScoreString holds the same value as highScore, encrypted.
		Assert.Equal("1200", Aes.DecryptRJ256(Key, IV, PlayerPrefs.GetString("highScoreString")));
		Assert.Equal(1200, PlayerPrefs.GetInt("highScoreFame"));
		Assert.Equal(DateTime.Today, DateTime.Parse(PlayerPrefs.GetString("day")));
		Assert.Equal(1200, Score.GetHighScore());
		Assert.Equal(0, Score.GetScore());
	}

	[Fact]
	public void AnEarlierStoredDayResetsTheDailyHighOnly() {
		// Seeding yesterday's day and rebuilding the scene shows that only the daily value is
		// reset: it goes to 0, the highScoreFame of 4000 stays, and day moves to today.
		PlayerPrefs.SetInt("highScore", 900);
		PlayerPrefs.SetString("highScoreString", Aes.EncryptRJ256(Key, IV, "900"));
		PlayerPrefs.SetInt("highScoreFame", 4000);
		PlayerPrefs.SetString("day", DateTime.Today.AddDays(-1).ToString());
		PlayerPrefs.Save();
		GameScene.Build();
		Program.Wait(0f);

		Assert.Equal("DH: 0", TextOf("DailyHighText"));
		Assert.Equal("HS: 4000", TextOf("HighScoreText"));
		Assert.Equal(0, Score.GetHighScore());
		Assert.Equal(DateTime.Today, DateTime.Parse(PlayerPrefs.GetString("day")));
	}

	[Fact]
	public void AStoredHighThatIsNoNumberReadsZero() {
		// GetHighScore reads the encrypted string, not the int of 900, and a value that does not
		// parse gives 0.
		PlayerPrefs.SetInt("highScore", 900);
		PlayerPrefs.SetString("highScoreString", Aes.EncryptRJ256(Key, IV, "abc"));
		Assert.Equal(0, Score.GetHighScore());
	}

	[Fact]
	public void TheDeviceIdIsMadeOnceAndStoredEncrypted() {
		// Building the scene already stored an encrypted GUID as uuid; a second build must keep it
		// unchanged.
		string stored = PlayerPrefs.GetString("uuid");
		Assert.True(Guid.TryParse(Aes.DecryptRJ256(Key, IV, stored), out _));
		GameScene.Build();
		Program.Wait(0f);
		Assert.Equal(stored, PlayerPrefs.GetString("uuid"));
	}
}
