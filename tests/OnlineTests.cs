/*
 * ScoresServer is an xunit class fixture: one instance serves every OnlineTests test and is
 * disposed after the last one. It copies the stub data to a fresh temp folder and asks the OS for
 * a free loopback port. It then runs gameserver.py with python3 on that port and sets http_proxy,
 * so the game's HTTP requests reach that server. Each OnlineTests instance deletes the posts file
 * so it sees only its own uploads. Restart replaces the process to drop sessions.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The stand-in scores server on a free port, with a copy of the shipped data; the game reaches it as its proxy.</summary>
public sealed class ScoresServer : IDisposable {
	/// <summary>
	/// The stubs folder is found four levels up from the test assembly's output folder.
	/// </summary>
	static readonly string Stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs"));
	/// <summary>
	/// A Guid in the name gives each fixture its own data folder.
	/// </summary>
	public readonly string Data = Path.Combine(Path.GetTempPath(), "scores-" + Guid.NewGuid());
	readonly int port;
	Process server;

	public ScoresServer() {
		Directory.CreateDirectory(Data);
		foreach (string file in new[] { "ranking.json", "stage.txt" }) File.Copy(Path.Combine(Stubs, "data", file), Path.Combine(Data, file));
		// Binding to port 0 lets the OS pick a free port; the listener is stopped so the server
		// can bind that number.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		Start();
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
	}

	public string Posts => Path.Combine(Data, "posts.jsonl");

	/// <summary>A new server forgets every session.</summary>
	public void Restart() {
		Stop();
		Start();
	}

	void Start() {
		// Stderr is redirected and read asynchronously by an empty handler, so the server's log
		// output is consumed and dropped.
		server = Process.Start(new ProcessStartInfo("python3", $"\"{Path.Combine(Stubs, "gameserver.py")}\" {port} \"{Data}\"") { UseShellExecute = false, RedirectStandardError = true });
		server.ErrorDataReceived += (s, e) => { };
		server.BeginErrorReadLine();
		// Up to 100 connection attempts 50 ms apart give the server about 5 seconds to listen; if
		// it never does, Start returns anyway.
		for (int i = 0; i < 100; i++) {
			try {
				using (new TcpClient("127.0.0.1", port)) return;
			}
			catch (SocketException) {
				Thread.Sleep(50);
			}
		}
	}

	void Stop() {
		server.Kill();
		// Waiting for exit releases the port before Start binds it again.
		server.WaitForExit();
	}

	public void Dispose() {
		Stop();
		Environment.SetEnvironmentVariable("http_proxy", null);
		Directory.Delete(Data, true);
	}
}

/// <summary>The ranking, the score upload and the daily stage.</summary>
public class OnlineTests : Play, IClassFixture<ScoresServer> {
	/// <summary>
	/// Key and IV handed to DecryptRJ256 to read the name field of an upload.
	/// </summary>
	const string NameKey = "REPLACE_WITH_32_CHARACTER_KEY___";
	const string NameIV = "REPLACE_WITH_32_CHARACTER_IV____";
	readonly ScoresServer server;

	public OnlineTests(ScoresServer server) {
		this.server = server;
		// File.Delete does not throw when the file is missing, so a test that posted nothing
		// leaves nothing to delete.
		File.Delete(server.Posts);
	}

	[Fact]
	public void RankingFillsTheColumnsAndARowAPlayer() {
		PlayerPrefs.SetString("name", "Player");
		Click("Manager", "showScoreBoard");
		Program.Wait(0f);
		// Names and scores fill two newline-joined columns in the same row order, highest score
		// first.
		Assert.Equal("Hanako\nJiro\nPlayer\nSaburo\n", TextOf("RankPText"));
		Assert.Equal("12500\n8200\n5100\n3000\n", TextOf("RankSText"));

		Click("Ranking", "GetRanking");
		Program.Wait(0f);
		Transform content = GameObject.Find("Content").transform;
		// The row whose name matches the saved name "Player" is made from the MyRow prefab; the
		// others use Row.
		Assert.Equal(new[] { "Row(Clone)", "Row(Clone)", "MyRow(Clone)", "Row(Clone)" }, content.Cast<Transform>().Select(r => r.gameObject.name));
		Transform mine = content.GetChild(2);
		Assert.Equal(new[] { "Player", "5100", "3" }, new[] { "UserNameText", "UserScoreText", "UserRankText" }.Select(n => mine.Find(n).GetComponent<Text>().text));
	}

	[Fact]
	public void SendingTheHighScorePostsItWithTheSessionKey() {
		Score.AddPoint(2500);
		Program.Wait(0f);
		Score.Save();
		Click("Manager", "showSendScore");
		Get<InputField>("NameInput").text = "Taro";
		Click("SendScore", "OnClick");
		Program.Wait(0f);

		// Single requires exactly one line, which is one JSON object per upload.
		JObject post = JObject.Parse(File.ReadAllLines(server.Posts).Single());
		Assert.Equal(PlayerPrefs.GetString("uuid"), (string)post["uuid"]);
		// The name travels encrypted; the uuid and high score go as the stored PlayerPrefs
		// strings.
		Assert.Equal("Taro", Get<AES>("AESObject").DecryptRJ256(NameKey, NameIV, (string)post["name"]));
		Assert.Equal(PlayerPrefs.GetString("highScoreString"), (string)post["highscore"]);
		Assert.Equal("Taro", PlayerPrefs.GetString("name"));
		Assert.True(Manager.title.activeSelf);
		Assert.False(Manager.sendScore.activeSelf);
	}

	[Fact]
	public void AnUploadTheServerRefusesLeavesTheSendPanel() {
		Click("Manager", "showSendScore");
		Get<InputField>("NameInput").text = "Taro";
		// SendMessage without Click's frame wait leaves the upload unsent while the restart drops
		// the session it relies on.
		GameObject.Find("SendScore").SendMessage("OnClick");
		server.Restart();
		Program.Wait(0.1f);

		Assert.False(File.Exists(server.Posts));
		Assert.True(Manager.sendScore.activeSelf);
		// A refused upload leaves the name unsaved and the send panel open.
		Assert.Equal("", PlayerPrefs.GetString("name"));
	}

	[Fact]
	public void DailyStageRowsComeFromTheServerAndFeedTheMakers() {
		Program.Wait(0f);
		GetStage rows = Get<GetStage>("DailyStageArray");
		// Row 3 of stage 1 in the shipped stage.txt gives pattern 15 and number 7.
		Assert.Equal(15, rows.GetPattern(1, 3));
		Assert.Equal(7, rows.GetNumber(1, 3));

		// The new file keeps a first line before the JSON array and has only one row, so
		// ExeGetStage must replace the earlier rows, not merge them.
		File.WriteAllText(Path.Combine(server.Data, "stage.txt"), "20261214\n[{\"stage\": \"1\", \"snum\": \"1\", \"pattern\": \"2\", \"num\": \"5\"}]");
		rows.ExeGetStage();
		Program.Wait(0f);
		Assert.Equal(2, rows.GetPattern(1, 1));
		Begin(2);
		Program.Wait(0f);
		Transform wave = GameObject.Find("Emitter").transform.GetChild(0);
		// Row 1 now names 5 small enemies; row 2 of the first reply is gone.
		Assert.Equal(5, wave.Cast<Transform>().Count(t => t.GetComponent<Enemy>() != null));
		Assert.Equal(0, wave.Cast<Transform>().Count(t => t.GetComponent<asteroid>() != null));
	}
}
