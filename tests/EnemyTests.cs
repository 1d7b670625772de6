/*
 * Exercises the enemies, their shots and spawners, the explosions and the scrolling background in
 * the scene loaded by Begin(0), advancing game time with Program.Wait and checking positions,
 * counts, hit points and score. xUnit makes a new instance for each test, so the constructor runs
 * before every case: it turns off the stage's Emitter and sets Player.hp and
 * Player.shotDisableCount to 1000. Tests spawn prefabs with Spawn, often as wave members under a
 * fresh Wave object whose children they count, then kill targets with ShootDown and compare
 * Score.GetScore with the expected points.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The enemies, the spawners, projectiles and effects, the background.</summary>
public class EnemyTests : Play {
	public EnemyTests() {
		Begin(0);
		// The stage's own waves stand still, out of the way.
		GameObject.Find("Emitter").SetActive(false);
		Player.hp = 1000;
		Player.shotDisableCount = 1000f;
	}

	/// <summary>Each type from its wave: it flies, fires (bullets, missiles or its containers) and dies for its points.</summary>
	[Theory]
	[InlineData(0, 0, 0, 2f, true)]
	[InlineData(0, 0, 1, 2f, true)]
	[InlineData(0, 0, 2, 1f, false)]
	[InlineData(0, 0, 3, 1.2f, true)]
	[InlineData(0, 1, 0, 1f, false)]
	[InlineData(0, 1, 1, 0.5f, true)]
	[InlineData(0, 1, 2, 0.5f, true)]
	[InlineData(1, 0, 0, 8f, true)]
	[InlineData(1, 2, 0, 4f, true)]
	[InlineData(1, 0, 3, 0.5f, true)]
	[InlineData(1, 0, 2, 0.5f, true)]
	[InlineData(1, 1, 0, 4f, true)]
	[InlineData(1, 1, 1, 3f, false)]
	public void EachEnemyFliesShootsAndDies(int stage, int wave, int index, float seconds, bool shoots) {
		// Anything the enemy drops into its wave becomes another child of this holder, so it is
		// counted below as childCount minus the enemy itself.
		GameObject holder = new GameObject("Wave");
		GameObject enemy = Spawn(Member(stage, wave, index), -1.5f, 4f, holder.transform);
		Program.Wait(seconds);

		Assert.NotEqual(new Vector3(-1.5f, 4f, 0f), enemy.transform.position);
		// An enemy that fired nothing leaves no Bullet or Missile and a holder with one child,
		// giving 0 + 0 + 1 - 1 = 0, which matches shoots being false.
		Assert.Equal(shoots, Count<Bullet>() + Count<Missile>() + holder.transform.childCount - 1 > 0);
		// Index 1 takes the second MonoBehaviour in attach order as the enemy's own script; its
		// public point field, read by reflection, is the score the kill must add.
		MonoBehaviour script = enemy.GetComponents<MonoBehaviour>()[1];
		int point = (int)script.GetType().GetField("point").GetValue(script);
		// From here only the enemy is shot: the containers it dropped go, and it fires no more.
		enemy.GetComponent<Spaceship>().shotDelay = float.MaxValue;
		foreach (Transform fired in holder.transform.Cast<Transform>().Where(t => t != enemy.transform).ToArray()) Object.Destroy(fired.gameObject);
		// A zero-length wait steps the game once, so the destroyed containers are gone before the
		// enemy is shot.
		Program.Wait(0f);
		ShootDown(enemy);
		Assert.False(Alive(enemy));
		Assert.Equal(point, Score.GetScore());
		Assert.True(GameObject.Find("Explosion(Clone)") != null || GameObject.Find("Explosion2(Clone)") != null);
	}

	[Fact]
	public void EnemyItween2FollowsItsPathThenBurstsThenLeaves() {
		GameObject enemy = Spawn(Member(1, 1, 2), 2f, 5f, new GameObject("Wave").transform);
		Program.Wait(1f);
		Assert.NotNull(enemy.GetComponent<iTween>());
		while (enemy.GetComponent<iTween>() != null) Program.Wait(0f);
		Assert.InRange(enemy.transform.position.x, -1.01f, 1.01f);
		Assert.InRange(enemy.transform.position.y, -1.01f, 1.01f);
		// The burst falls between 1.9 and 2.5 seconds after the path ends: there are no bullets at
		// the first check and three by the second, and the enemy then moves sideways.
		Program.Wait(1.9f);
		Assert.Equal(0, Count<Bullet>());
		Program.Wait(0.6f);
		Assert.Equal(3, Count<Bullet>());
		Assert.NotEqual(0f, enemy.GetComponent<Rigidbody2D>().velocity.x);
		ShootDown(enemy);
		Assert.False(Alive(enemy));
		Assert.Equal(100, Score.GetScore());
	}

	[Fact]
	public void AsteroidFallsSpinsAndBreaks() {
		GameObject asteroid = Spawn(Get<GetStage>("DailyStageArray").GetEnemyPre(0), 0f, 2f);
		Program.Wait(1f);
		Assert.True(asteroid.transform.position.y < 2f);
		// A nonzero x in the up vector shows that the asteroid has turned about z.
		Assert.NotEqual(0f, asteroid.transform.up.x);
		// A player bullet placed on the asteroid hits it on the next step, which sets the Damage
		// trigger without killing it.
		Spawn(PlayerBullet, asteroid.transform.position.x, asteroid.transform.position.y);
		Program.Wait(0f);
		Assert.Equal("Damage", asteroid.GetComponent<Animator>().trigger);
		ShootDown(asteroid);
		Assert.False(Alive(asteroid));
		Assert.Equal(100, Score.GetScore());
	}

	[Fact]
	public void MakersSpawnTheirAsteroidsIntoTheWaveAndStepAside() {
		GameObject wave = new GameObject("Wave");
		GameObject maker = Spawn(Member(0, 2, 0), -1f, 3f, wave.transform);
		GameObject randomMaker = Spawn(Member(0, 2, 1), 1f, 3f, wave.transform);
		Program.Wait(0f);
		Assert.Equal(0.1f, maker.transform.position.z);
		Assert.Equal(0.1f, randomMaker.transform.position.z);
		Assert.Equal(5, Count<asteroid>());
		// The seven children are the two makers plus the 3 and 2 asteroids they made, which also
		// gives the 5 counted above.
		Assert.Equal(7, wave.transform.childCount);
		// After the two makers come the first maker's three, then the random maker's two, of one type.
		Assert.Single(wave.transform.Cast<Transform>().Skip(5).Select(t => t.gameObject.name).Distinct());
	}

	/// <summary>The daily maker's prefab and count come from GetStage's rows, cut for patterns 15-19.</summary>
	[Theory]
	[InlineData(3, 7)]
	[InlineData(15, 3)]
	[InlineData(16, 1)]
	[InlineData(17, 2)]
	[InlineData(19, 1)]
	public void DailyMakerTakesItsRowAndCutsTheCount(int pattern, int expected) {
		GetStage rows = Get<GetStage>("DailyStageArray");
		// Row 0 is replaced by keys 1 and 2, the pattern under test and a count of 7; per the
		// data, 7 is kept for pattern 3 but cut to 3, 1, 2 and 1 for patterns 15, 16, 17 and 19.
		rows.stageArray[0] = new[] { 1, 2, pattern, 7 };
		GameObject wave = new GameObject("Wave");
		Spawn(Member(2, 0, 1), 0f, 3f, wave.transform);
		Program.Wait(0f);
		// The plus one is the maker itself, which is child 0, so child 1 is the first enemy it
		// spawned.
		Assert.Equal(expected + 1, wave.transform.childCount);
		Assert.Equal(rows.GetEnemyPre(pattern).name + "(Clone)", wave.transform.GetChild(1).gameObject.name);
	}

	[Fact]
	public void GetStageLooksUpRowsAndAnswersZeroOtherwise() {
		GetStage rows = Get<GetStage>("DailyStageArray");
		Assert.Equal(0, rows.GetPattern(1, 1));
		rows.stageArray[3] = new[] { 1, 1, 4, 6 };
		// Both rows match keys (1, 1), and the answers 4 and 6 show that the earlier row, index 3,
		// wins.
		rows.stageArray[5] = new[] { 1, 1, 9, 9 };
		Assert.Equal(4, rows.GetPattern(1, 1));
		Assert.Equal(6, rows.GetNumber(1, 1));
		Assert.Equal(0, rows.GetPattern(2, 1));
		Assert.Equal(0, rows.GetNumber(1, 2));
	}

	[Fact]
	public void BulletsLiveTheirLifetimeAndBstayBulletsSurviveHits() {
		GameObject bullet = Spawn(PlayerBullet, 0f, 0f);
		// Speed 0 keeps the bullet in place, so only its lifetime can end it, somewhere between
		// 4.9 and 5.1 seconds.
		bullet.GetComponent<Bullet>().speed = 0;
		Program.Wait(4.9f);
		Assert.True(Alive(bullet));
		Program.Wait(0.2f);
		Assert.False(Alive(bullet));

		GameObject enemy = Spawn(Member(1, 2, 0), 0f, 3f, new GameObject("Wave").transform);
		GameObject bomb = Spawn(Manager.player.GetComponent<Player>().subWeapon[0], 0f, 3f);
		Program.Wait(0f);
		// One step after the bomb lands on the boss, the bomb still has all five children and the
		// boss's hp reads 5; three seconds later the bomb is gone.
		Assert.Equal(5, bomb.transform.childCount);
		Assert.Equal(5, enemy.GetComponent<Enemy_ac_boss>().hp);
		Program.Wait(3f);
		Assert.False(Alive(bomb));
	}

	[Fact]
	public void DestroyAreaRemovesWhatLeavesIt() {
		// Spawned at y -6.8, outside the destroy area, the bullet must be gone within 0.1 seconds.
		GameObject bullet = Spawn(EnemyBullet, 0f, -6.8f);
		Program.Wait(0.1f);
		Assert.False(Alive(bullet));
	}

	[Fact]
	public void EnemyShieldTakesHitsThenBreaks() {
		GameObject shield = Spawn(Member(1, 0, 1), 0f, 3f);
		for (int i = 0; i < 4; i++) {
			Spawn(PlayerBullet, 0f, 3f);
			Program.Wait(0f);
		}
		// Four hits leave 1 hp, and the fifth bullet below breaks the shield; the zero Bullet
		// count shows that the bullets that hit were removed.
		Assert.Equal(1, shield.GetComponent<Shield>().hp);
		Assert.Equal("Damage", shield.GetComponent<Animator>().trigger);
		Program.Wait(0.1f);
		Assert.Equal(0, Count<Bullet>());
		Spawn(PlayerBullet, 0f, 3f);
		Program.Wait(0f);
		Assert.False(Alive(shield));
		Assert.NotNull(GameObject.Find("Explosion(Clone)"));
	}

	[Fact]
	public void MissilesTakeHitsAndBurstAtTheirLine() {
		GameObject missilePrefab = Member(1, 0, 2).GetComponent<Spaceship>().bullet;
		GameObject missile = Spawn(missilePrefab, 2f, 2f);
		Program.Wait(0f);
		// A still player bullet sits on the missile for 0.3 seconds and leaves it with 1 hp.
		Spawn(PlayerBullet, 2f, 2f).GetComponent<Bullet>().speed = 0;
		Program.Wait(0.3f);
		Assert.Equal(1, missile.GetComponent<Missile>().hp);
		Assert.Equal("Damage", missile.GetComponent<Animator>().trigger);

		GameObject falling = Spawn(missilePrefab, -2f, -2.5f);
		float last = 0f;
		// The loop steps at most 120 times and notes the last y the missile had while alive; the
		// missile must burst somewhere between -2.9 and -4.95.
		for (int i = 0; i < 120 && Alive(falling); i++) {
			last = falling.transform.position.y;
			Program.Wait(0f);
		}
		Assert.False(Alive(falling));
		Assert.InRange(last, -4.95f, -2.9f);
		Assert.NotNull(GameObject.Find("Explosion(Clone)"));
	}

	[Fact]
	public void ExplosionsEndWithTheirClipAndExplosion2DropsItsItem() {
		GameObject explosion = Spawn(Manager.player.GetComponent<Spaceship>().explosion, 0f, 0f);
		GameObject explosion2 = Spawn(Member(0, 1, 0).GetComponent<Spaceship>().explosion, 1f, 1f);
		// Both explosions last between 0.4 and 0.6 seconds; Explosion2 then leaves an Item at x 1
		// with a y from 0.8 to 1.
		Program.Wait(0.4f);
		Assert.True(Alive(explosion) && Alive(explosion2));
		Program.Wait(0.2f);
		Assert.False(Alive(explosion) || Alive(explosion2));
		Vector3 item = GameObject.Find("Item(Clone)").transform.position;
		Assert.Equal(1f, item.x);
		Assert.InRange(item.y, 0.8f, 1f);
	}

	[Fact]
	public void BackgroundScrollsItsTexture() {
		Material material = Get<Renderer>("Back").material;
		Vector2 before = material.mainTextureOffset;
		Program.Wait(0.5f);
		// Only the texture's y offset moves, while x stays at 0.
		Assert.NotEqual(before.y, material.mainTextureOffset.y);
		Assert.Equal(0f, material.mainTextureOffset.x);
	}
}
