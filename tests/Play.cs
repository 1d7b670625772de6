using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in holds one scene, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from the example's scene, built anew, with nothing saved.</summary>
public abstract class Play {
	protected Play() {
		PlayerPrefs.DeleteAll();
		GameScene.Build();
		Program.Wait(0f);
	}

	protected static Manager Manager => Object.FindObjectOfType<Manager>();
	protected static Score Score => Object.FindObjectOfType<Score>();
	protected static Player Player => Object.FindObjectOfType<Player>();
	protected static Spaceship Ship => Player.getSpaceship();
	protected static GameObject EnemyBullet => Member(0, 0, 0).GetComponent<Spaceship>().bullet;
	protected static GameObject PlayerBullet => Manager.player.GetComponent<Spaceship>().bullet;

	protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
	protected static string TextOf(string name) => Get<Text>(name).text;
	protected static AudioSource[] Sounds(string name) => GameObject.Find(name).GetComponents<AudioSource>();
	protected static bool Alive(GameObject go) => Object.FindObjectsOfType<Transform>().Contains(go.transform);
	protected static int Count(string layer) => Object.FindObjectsOfType<Collider2D>().Count(c => LayerMask.LayerToName(c.gameObject.layer) == layer);
	protected static int Count<T>() where T : Object => Object.FindObjectsOfType<T>().Length;

	/// <summary>A button press: the message, then one frame.</summary>
	protected static void Click(string name, string method, object argument = null) {
		GameObject.Find(name).SendMessage(method, argument);
		Program.Wait(0f);
	}

	protected static void Begin(int stage) {
		Click("Manager", "ShowStageSelect");
		Click("Manager", "GameStart", stage);
	}

	/// <summary>A prefab from the example's stages: a member of a wave.</summary>
	protected static GameObject Member(int stage, int wave, int index) {
		return Object.FindObjectOfType<stages>().stageList[stage].GetComponent<stage>().waves[wave].transform.GetChild(index).gameObject;
	}

	protected static GameObject Spawn(GameObject prefab, float x, float y, Transform parent = null) {
		GameObject go = (GameObject)Object.Instantiate(prefab, new Vector3(x, y, 0f), Quaternion.identity);
		if (parent != null) go.transform.parent = parent;
		return go;
	}

	/// <summary>A bare box on a layer, still, with no script.</summary>
	protected static GameObject Target(string layer, float x, float y) {
		GameObject go = new GameObject("Target") { layer = LayerMask.NameToLayer(layer) };
		go.transform.position = new Vector3(x, y, 0f);
		go.AddComponent<BoxCollider2D>();
		return go;
	}

	/// <summary>Player bullets at the target, one a frame, until it is gone.</summary>
	protected static void ShootDown(GameObject target) {
		for (int i = 0; i < 40 && Alive(target); i++) {
			Spawn(PlayerBullet, target.transform.position.x, target.transform.position.y);
			Program.Wait(0f);
		}
	}

	protected static void HitPlayer() {
		Spawn(EnemyBullet, Player.transform.position.x, Player.transform.position.y);
		Program.Wait(0f);
	}
}
