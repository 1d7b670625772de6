/*
 * Each test starts stage 0 in the constructor and then works the player ship through Play's
 * helpers. Drag moves the ship, Target places a bare collider on a layer, and Spawn places enemy
 * bullets, wave members and items where the ship is. The tests check the ship's position, shot
 * delay, hp, sub weapons, weapon buttons and level.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The ship's moves, fire, hits, sub weapons, weapon switch and levels.</summary>
public class ShipTests : Play {
	public ShipTests() {
		Begin(0);
	}

	[Fact]
	public void DragMovesTheShipWithinTheBackground() {
		Program.Drag(-12f, 12f);
		// The expected values imply the ship starts at (0, -3), where Spawn hits it, and moves one
		// world unit per 12 drag units: (-12, 12) lands at (-1, -2).
		Assert.Equal(new Vector3(-1f, -2f, 0f), Player.transform.position);
		// A drag far past the edge stops at (3, -5), the limit the background sets.
		Program.Drag(600f, -600f);
		Assert.Equal(new Vector3(3f, -5f, 0f), Player.transform.position);
	}

	[Fact]
	public void FiresEveryShotDelayAndFasterWithAnEnemyCloseAbove() {
		// 0.45 seconds at the base shot delay of 0.2 leaves two Bullet objects.
		Program.Wait(0.45f);
		Assert.Equal(2, Object.FindObjectsOfType<Bullet>().Length);

		// A bare Enemy-layer box 2 units above the ship sets kinsetuFlag and halves the shot delay
		// to 0.1; moved to 4 units above, it is no longer close.
		GameObject near = Target("Enemy", 0f, -1f);
		Program.Wait(0.15f);
		Assert.True(Player.kinsetuFlag);
		Assert.Equal(0.1f, Ship.shotDelay, 5);

		near.transform.position = new Vector3(0f, 1f, 0f);
		Program.Wait(0.15f);
		Assert.False(Player.kinsetuFlag);
		Assert.Equal(0.2f, Ship.shotDelay, 5);
	}

	[Fact]
	public void HitsCostHpAndItemsHealAndScore() {
		HitPlayer();
		Assert.Equal(9, Player.hp);
		Assert.Equal(9f, Get<Slider>("HPSlider").value);

		// Touching a spawned stage-0 enemy costs one hp, as a bullet does.
		Spawn(Member(0, 0, 0), 0f, -3f);
		Program.Wait(0f);
		Assert.Equal(8, Player.hp);

		// The item prefab is reached through the explosion of the first member of wave 1.
		GameObject item = Member(0, 1, 0).GetComponent<Spaceship>().explosion.GetComponent<Explosion2>().item;
		Spawn(item, 0f, -3f);
		Program.Wait(0.05f);
		Assert.Equal(9, Player.hp);
		Assert.Equal(9f, Get<Slider>("HPSlider").value);
		// Picking up the item restores 1 hp, adds 100 points, plays the first Sound clip and
		// destroys the item.
		Assert.Equal(100, Score.GetScore());
		Assert.True(Sounds("Sound")[0].isPlaying);
		Assert.Null(GameObject.Find("Item(Clone)"));
	}

	[Fact]
	public void BombStopsFireAndBlocksSubWeapons() {
		Click("Manager", "PlayerSubWeaponShot", 0);
		Assert.NotNull(GameObject.Find("Bomb(Clone)"));
		Assert.False(Manager.subReady.activeSelf);
		int bullets = Count<Bullet>();
		Program.Wait(0.8f);
		// The Bullet count staying the same for 0.8 seconds shows the bomb stopped the ship's
		// fire.
		Assert.Equal(bullets, Count<Bullet>());

		Click("Manager", "PlayerSubWeaponShot", 1);
		Assert.Null(GameObject.Find("Shield(Clone)"));
		// Even with the sub-weapon wait cleared, there is still exactly one Bomb(Clone)
		// afterwards.
		Player.subDisableCount = 0f;
		Click("Manager", "PlayerSubWeaponShot", 0);
		Assert.Equal(1, Object.FindObjectsOfType<Transform>().Count(t => t.gameObject.name == "Bomb(Clone)"));

		Program.Wait(3.2f);
		Assert.True(Manager.subReady.activeSelf);
	}

	[Fact]
	public void ShieldRidesOnTheShipAndBlocksEnemyBullets() {
		Click("Manager", "PlayerSubWeaponShot", 1);
		GameObject shield = GameObject.Find("Shield(Clone)");
		Assert.Same(Player.transform, shield.transform.parent);
		Assert.False(Manager.subReady.activeSelf);

		Program.Drag(12f, 0f);
		// The shield is a child placed 0.7 above the ship, so it follows the drag to (1, -2.3).
		Assert.Equal(new Vector3(1f, -2.3f, 0f), shield.transform.position);
		Spawn(EnemyBullet, 1f, -2.3f);
		Program.Wait(0f);
		Assert.Equal(10, Player.hp);
		// The shield absorbs the bullet, losing one hp, and the player keeps all 10.
		Assert.Equal(2, shield.GetComponent<Shield>().hp);
		Assert.True(shield.GetComponent<AudioSource>().isPlaying);

		// The shield is gone after 6 seconds, but subReady returns only about 2.2 seconds later.
		Program.Wait(6f);
		Assert.False(Alive(shield));
		Assert.False(Manager.subReady.activeSelf);
		Program.Wait(2.2f);
		Assert.True(Manager.subReady.activeSelf);
	}

	[Fact]
	public void SwitchWeaponShowsTheNextButtonAndWraps() {
		GameObject bomb = GameObject.Find("BombButton");
		// Each switch hides the current button and shows the next; with two buttons the second
		// press wraps back to the bomb.
		Click("WeaponSwitch", "SwitchWeapon");
		Assert.False(bomb.activeSelf);
		Assert.NotNull(GameObject.Find("ShieldButton"));
		Assert.True(Sounds("WeaponSwitch")[0].isPlaying);
		Click("WeaponSwitch", "SwitchWeapon");
		Assert.True(bomb.activeSelf);
		Assert.Null(GameObject.Find("ShieldButton"));
	}

	[Fact]
	public void ScoreRaisesOneLevelACallUpToTheTop() {
		// 2001 points reach level 2, which selects bullet2[1].
		Score.AddPoint(2001);
		Assert.Equal(2, Player.level);
		Assert.Same(Ship.bullet2[1], Ship.bullet);

		Player.kinsetuFlag = true;
		// However large the score, each AddPoint call raises the level by at most one; kinsetuFlag
		// keeps the delay at 0.1.
		Score.AddPoint(100000);
		Assert.Equal(3, Player.level);
		Assert.Equal(0.1f, Ship.shotDelay, 5);

		// Five more calls go from level 3 to level 6, which uses bullet2[5] and a close-range
		// delay of 0.15.
		for (int i = 0; i < 5; i++) Score.AddPoint(1);
		Assert.Equal(6, Player.level);
		Assert.Same(Ship.bullet2[5], Ship.bullet);
		Assert.Equal(0.15f, Ship.shotDelay, 5);
		Program.Wait(0f);
		// The level label updates only after a frame.
		Assert.Equal("LEVEL 6", TextOf("LevelText"));
	}
}
