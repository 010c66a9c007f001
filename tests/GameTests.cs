/*
 * Drives the whole game through Program.Start and Program.Run, as if a player were typing lines,
 * then checks objects found by name in Application.scene. Play presses space on the title, which
 * builds the game after the first step, and then runs the game for 7.98 seconds in all. Assertions
 * read positions, forward vectors, enabled flags and the loaded level, and Near compares vectors
 * within 0.01.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// One class: the engine's state is static, so the tests run one at a time.
public class GameTests {
	static GameObject Find(string name) => Application.scene.Find(g => g.name == name);
	static Vector3 At(string name) => Find(name).transform.position;
	static Component Part(string name, Type type) => Find(name).transform.GetComponent(type);
	/// <summary>
	/// The message prints both vectors, so a failure shows how far apart they are.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 0.01f, $"{expected} {actual}");

	static void Play() {
		Program.Start();
		Program.Run("1 space");
		Program.Run("7");
	}

	[Theory]
	[InlineData("space", 1)]
	[InlineData("touch", 1)]
	[InlineData("fire", 0)]
	public void TitleLoadsTheGameOnSpaceOrOneTouch(string key, int level) {
		Program.Start();
		// A blank duration runs no steps, so this only renders the title: the header line followed
		// at once by the Title object.
		Assert.Contains("level=0\nTitle", Program.Run(" "));
		// Fire1 must leave the title in place, while space or a single touch loads level 1.
		Program.Run("0.1 " + key);
		Assert.Equal(level, Application.loadedLevel);
	}

	[Fact]
	public void IntroStartsTheGameAfterDelayAndFiveSeconds() {
		Program.Start();
		Program.Run("1 space");
		Program.Run("4.9");
		Assert.Equal(0, StateManager.instance.Started);
		Program.Run("0.2");
		Assert.Equal(1, StateManager.instance.Started);
		// Checks the difference to three decimals, which matches the 100-unit follow height set up
		// in Program.
		Assert.Equal(100, At("Camera").y - At("Player").y, 3);
		Assert.True(((Behaviour)Part("Camera", typeof(LookAtMouse))).enabled && ((Behaviour)Part("Camera", typeof(SmoothFollow))).enabled);
	}

	[Fact]
	public void AxesWalkThePlayerWhereHeFacesOnceTheIntroHasEnded() {
		Program.Start();
		// v=1 stays set for every later line, because Run only overwrites axes; four seconds in,
		// the player must still be at his start point.
		Program.Run("1 space v=1 mouse=400,100");
		Program.Run("4");
		Assert.Equal(new Vector3(0, 1, 0), At("Player"));
		Program.Run("3");
		var player = Find("Player").transform;
		Assert.True(player.position.z < -5);
		// The direction he has travelled from the start must match his facing.
		Near(player.forward, (player.position - new Vector3(0, 1, 0)).normalized);
		Assert.Equal(100, At("Camera").y - player.position.y, 3);
		Assert.Equal(player.position.x, At("Camera").x, 3);
	}

	[Fact]
	public void JumpLiftsThePlayerAndHeFallsBackToTheGround() {
		Play();
		// Jump is held only for this half second, because Run clears held buttons on each line.
		Program.Run("0.5 jump");
		Assert.True(At("Player").y > 2);
		Program.Run("2");
		// Exact equality holds because the stub motor clamps the height to the ground level that
		// is recorded in Start.
		Assert.Equal(1, At("Player").y);
	}

	[Fact]
	public void MouseRightOfCentreTurnsThePlayerAndPutsTheMarkerThere() {
		Play();
		Program.Run("0.1 mouse=700,300");
		Assert.True(Find("Player").transform.forward.x > 0.99f);
		Assert.True(At("Marker").x > At("Player").x + 10);
		Assert.Equal(At("Player").y, At("Marker").y);
	}

	[Fact]
	public void FiredBulletFliesAlongThePlayersForwardPastHimAndDiesAfterItsLifeTime() {
		Program.Start();
		Program.Run("1 space");
		Program.Run("0.1 fire");
		var bullet = Find("Bullet");
		Near(new Vector3(0, 1, 2), bullet.transform.position);
		Program.Run("1");
		// The stub's bool conversion turns false once the destroyed object has been removed.
		Assert.False(bullet);
	}

	[Fact]
	public void BulletThatReachesASoldierDestroysHim() {
		Program.Start();
		Program.Run("1 space");
		// Yaw 180 points the copy along -z, back toward the player, 5 units in front of him.
		var soldier = UnityEngine.Object.Instantiate(((DoorScript)Part("Door", typeof(DoorScript))).spawnItem, new Vector3(0, 1, 5), Quaternion.Euler(0, 180, 0));
		Program.Run("0.5 fire");
		Assert.False(soldier);
	}

	[Fact]
	public void DoorSpawnsAtItsRateOnlyWhileThePlayerIsInRange() {
		Play();
		// Counting distinct objects means a soldier that is destroyed between two looks is still
		// counted once.
		var seen = Application.scene.FindAll(g => g.name == "Soldier").ToHashSet();
		int Spawns(int tenths) {
			var before = seen.Count;
			for (int i = 0; i < tenths; i++) {
				Program.Run("0.1");
				seen.UnionWith(Application.scene.Where(g => g.name == "Soldier"));
			}
			return seen.Count - before;
		}
		// 50 tenths are 5 seconds at spawnRate 1, so 4 or 5 spawns.
		Assert.InRange(Spawns(50), 4, 5);
		// At z = -100 the player is 140 units from the door, beyond its range of 50.
		Find("Player").transform.position = new Vector3(0, 1, -100);
		Assert.Equal(0, Spawns(30));
	}

	[Fact]
	public void SoldierTurnsToAPlayerInSightAndFiresOnlyInFireRange() {
		Play();
		// This soldier stands about 14.1 units from the player, inside fireRange 20.
		var soldier = (Component)UnityEngine.Object.Instantiate(((DoorScript)Part("Door", typeof(DoorScript))).spawnItem, new Vector3(10, 1, 10), Quaternion.Euler(0, 0, 0));
		// The second soldier, 25 units away, is inside range 30 but beyond fireRange 20.
		var far = (Component)UnityEngine.Object.Instantiate(soldier, new Vector3(-25, 1, 0), Quaternion.Euler(0, 0, 0));
		Program.Run("0.1");
		Near((At("Player") - soldier.transform.position).normalized, soldier.transform.forward);
		Assert.Contains(Application.scene, g => g.name == "Bullet" && (g.transform.position - soldier.transform.position).magnitude < 3);
		Near(new Vector3(1, 0, 0), far.transform.forward);
		Assert.DoesNotContain(Application.scene, g => g.name == "Bullet" && (g.transform.position - far.transform.position).magnitude < 3);
	}

	[Fact]
	public void DoorSweepsBetweenMinusAndPlusRangeAndBack() {
		Program.Start();
		Program.Run("0.1 space");
		var angles = Enumerable.Range(0, 400).Select(i => {
			Program.Run("0.02");
			var f = Find("Door").transform.forward;
			// The angle is measured from the door's rest facing of -z, so facing straight ahead
			// gives 0.
			return Math.Atan2(-f.x, -f.z) * 180 / Math.PI;
		}).ToList();
		Assert.Equal(30, angles.Max(), 0);
		Assert.Equal(-30, angles.Min(), 0);
		// No step of 0.02 s may turn the door by a degree or more.
		Assert.True(angles.Zip(angles.Skip(1), (a, b) => Math.Abs(b - a)).Max() < 1);
	}

	[Fact]
	public void SoldiersBulletKillsThePlayerAndTheCameraClimbsToTheDeadMessage() {
		Play();
		float Height() => At("Camera").y - At("Player").y;
		// Waits at most 30 seconds for the camera to climb more than 101 units above the player.
		for (int i = 0; i < 60 && Height() < 101; i++) Program.Run("0.5");
		var height = Height();
		Program.Run("1");
		Assert.InRange(Height(), height + 50, 500);
		Program.Run("5");
		Near(At("DeadMessage") + new Vector3(0, 0, -50), At("Camera"));
		Program.Run("1 space");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void FlareCallsTheChoppahForThePlayerAloneAndItFliesHimToTheEnd() {
		Play();
		var choppah = Find("Choppah").transform;
		var waiting = choppah.position;
		UnityEngine.Object.Instantiate(((Gun)Part("Player", typeof(Gun))).projectile, At("Flare"), Quaternion.Euler(0, 0, 0));
		Program.Run("1");
		// A bullet inside the flare's trigger must leave the choppah where it waits.
		Assert.Equal(waiting, choppah.position);
		Program.Run("8 mouse=0,300 v=1");
		Program.Run("0.5");
		var approaching = choppah.position;
		Program.Run("0.5 mouse=800,300");
		// The choppah must keep moving away from its waiting point.
		Assert.True((choppah.position - waiting).magnitude > (approaching - waiting).magnitude);
		Program.Run("11 v=0");
		Near(At("LandingZone"), choppah.position);
		Program.Run("20");
		Near(At("EndPoint"), choppah.position);
		Near(At("EndMessage") + new Vector3(0, 0, -50), At("Camera"));
		Program.Run("1 space");
		Assert.Equal(0, Application.loadedLevel);
	}
}
