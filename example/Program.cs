// The start: builds the scene, then reads a player's typed commands until the input ends, and
// after each prints what the player would see and hear.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GoogleMobileAds.Common;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	/// <summary>
	/// Each frame advances time by this amount, scaled by Time.timeScale in Engine.Frame.
	/// </summary>
	public const float FrameTime = 1f / 60f;

	public static void Main() {
		GameScene.Build();
		// One frame runs every Start before the first screen is printed.
		Wait(0f);
		Console.WriteLine(Screen());
		string line;
		// Ends at the end of input or at a line reading quit; PlayerPrefs are saved either way.
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit") {
			// At most four parts, the last keeping its spaces: "type NameInput a b c" gives type,
			// NameInput, a, "b c", which the type command joins back into "a b c".
			string[] words = line.Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			try {
				Run(words);
			}
			catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is NullReferenceException) {
				Console.WriteLine("usage: click <object> <method> [argument] | type <object> <text> | drag <dx> <dy> | wait <seconds> | quit");
				continue;
			}
			Console.WriteLine(Screen());
		}
		PlayerPrefs.Save();
	}

	static void Run(string[] words) {
		switch (words[0]) {
			case "click":
				// With no argument, the message is sent with null.
				GameObject.Find(words[1]).SendMessage(words[2], words.Length > 3 ? words[3] : null);
				Wait(0f);
				break;
			case "type":
				GameObject.Find(words[1]).GetComponent<InputField>().text = string.Join(" ", words.Skip(2));
				Wait(0f);
				break;
			case "drag":
				Drag(Number(words[1]), Number(words[2]));
				break;
			case "wait":
				Wait(Number(words[1]));
				break;
			default:
				// Unknown commands reach the usage line through the catch in Main.
				throw new FormatException();
		}
	}

	static float Number(string word) {
		// Invariant culture, so 0.5 is read the same way whatever the machine's locale.
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	/// <summary>Runs frames for that many seconds, one at the least.</summary>
	public static void Wait(float seconds) {
		// Frames equal seconds × 60, rounded and at least 1: 0.5 gives 30 frames, and 0 or 0.001
		// gives 1.
		for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds / FrameTime)); i++) Engine.Frame(FrameTime);
	}

	/// <summary>A touch that moves that much during one frame.</summary>
	public static void Drag(float dx, float dy) {
		Input.touches = new[] { new Touch { deltaPosition = new Vector2(dx, dy), phase = TouchPhase.Moved, tapCount = 1 } };
		Engine.Frame(FrameTime);
		// Cleared after the one frame, so the touch is seen only once.
		Input.touches = new Touch[0];
	}

	public static string Screen() {
		Manager m = UnityEngine.Object.FindObjectOfType<Manager>();
		// The panels line names the active ones in this order.
		GameObject[] panels = { m.title, m.StageSelect, m.scoreBoard, m.myScoreUI, m.sendScore, m.playingUI, m.PauseUI, m.gameOver, m.ClearUI };
		// The copy in play; the prefab is out of the scene and is not found.
		GameObject player = GameObject.Find("Player(Clone)");
		// -1 when no bgm source is playing, printed as none.
		int track = Array.FindIndex(GameObject.Find("bgm").GetComponents<AudioSource>(), a => a.isPlaying);
		Texture back = GameObject.Find("Back").GetComponent<Renderer>().material.mainTexture;
		switchWeaponButton weapons = UnityEngine.Object.FindObjectOfType<switchWeaponButton>();
		string sounds = Counted(AudioSource.Started.Where(a => a.gameObject != m.BGM)
			.Select(a => a.gameObject.name + " " + Array.IndexOf(a.GetComponents<AudioSource>(), a)));
		// Emptied after each screen, so the next one lists only sounds started since.
		AudioSource.Started.Clear();
		// A bullet counts once, by its holder, on its shots' layer.
		var inPlay = UnityEngine.Object.FindObjectsOfType<Collider2D>().Where(c => c.GetComponent<Bullet>() == null).Select(c => new {
			layer = LayerMask.LayerToName(c.gameObject.layer),
			thing = c.transform.parent != null && c.transform.parent.GetComponent<Bullet>() != null ? c.transform.parent.gameObject : c.gameObject,
		}).Distinct().ToArray();
		// Things on these layers, and any shield, each get a line with their position; player
		// shots are only counted by their holder's name.
		string[] shown = { "Enemy", "Item", "Shield", "Bullet (Enemy)" };
		return string.Join(Environment.NewLine, new[] { "panels: " + string.Join(", ", panels.Where(p => p.activeSelf).Select(p => p.name)) }
			.Concat(m.playingUI.activeSelf ? new[] { "  sub weapon: " + (m.subReady.activeSelf ? "ready" : "not ready")
				+ ", button: " + string.Join(", ", weapons.buttonObj.Where(b => b.activeSelf).Select(b => b.name)) } : new string[0])
			// A ranking row's texts share a line, under the row's name.
			.Concat(UnityEngine.Object.FindObjectsOfType<Text>()
				.GroupBy(t => t.transform.parent.gameObject.name.EndsWith("(Clone)") ? t.transform.parent.gameObject : t.gameObject)
				.Select(row => "  " + row.Key.name + ": " + string.Join(" | ", row.Select(t => t.text.Replace("\n", " | ")))))
			.Concat(UnityEngine.Object.FindObjectsOfType<Slider>().Select(s => "  " + s.gameObject.name + ": " + s.value))
			.Concat(new[] { "player: " + (player == null ? "none" : player.transform.position + " hp " + player.GetComponent<Player>().hp) })
			.Concat(inPlay.Where(i => shown.Contains(i.layer) || i.thing.GetComponent<Shield>() != null)
				.Select(i => "  " + i.thing.name + " " + i.thing.transform.position))
			.Concat(new[] {
				"player bullets: " + Counted(inPlay.Where(i => i.layer == "Bullet (Player)").Select(i => i.thing.name)),
				"background: " + (back == null ? "none" : back.name),
				"banner: " + (DummyClient.Shown ? "shown" : "hidden"),
				"bgm: " + (track < 0 ? "none" : "track " + track),
				"sounds: " + sounds,
			}));
	}

	/// <summary>Each name once, in the order first met, with how many times it came.</summary>
	static string Counted(IEnumerable<string> names) {
		// For a, b, a this gives "a x2, b x1".
		return string.Join(", ", names.GroupBy(n => n).Select(g => g.Key + " x" + g.Count()));
	}
}
