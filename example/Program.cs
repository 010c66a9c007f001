// The host of the game: builds level 0 (the title) and level 1 (the game) as their Unity scenes would, runs a line of standard input a step and prints what the screen would show.
using System;
using System.Linq;
using UnityEngine;

public static class Program {
	public static void Main() {
		Start();
		// Each input line is one turn, run and printed before the next line is read; at the end of
		// input every behaviour gets OnApplicationQuit.
		for (string line; (line = Console.ReadLine()) != null;) Console.Write(Run(line));
		Application.Quit();
	}

	public static void Start() {
		// Index 0 builds the title and index 1 the game; LoadLevel only records the index, and the
		// zero-length Step that follows is what clears the scene and runs the title builder.
		Application.levels = new Action[] { Title, Game };
		// Axes keep their values between lines, so only a fresh start clears them.
		Input.axes.Clear();
		Input.mousePosition = new Vector3(400, 300, 0);
		Application.LoadLevel(0);
		Application.Step(0);
	}

	public static string Run(string line) {
		// A line is a duration in seconds followed by inputs, as in "0.5 jump h=-1 mouse=700,300";
		// words that match no case are ignored.
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Held buttons last only for the line that names them, while axes keep their last value
		// until a line sets them again.
		Input.held.Clear();
		foreach (var word in words.Skip(1)) {
			var v = word.Split('=', ',');
			switch (v[0]) {
				// Application.Step clears presses and touches after each step, so they count only
				// in the line's first 0.02 seconds.
				case "space": Input.down.Add("space"); break;
				case "fire": Input.down.Add("Fire1"); break;
				case "touch": Input.touchCount = 1; break;
				case "jump": Input.held.Add("Jump"); break;
				case "h": Input.axes["Horizontal"] = float.Parse(v[1]); break;
				case "v": Input.axes["Vertical"] = float.Parse(v[1]); break;
				case "mouse": Input.mousePosition = new Vector3(float.Parse(v[1]), float.Parse(v[2]), 0); break;
			}
		}
		// The duration becomes whole steps of 0.02 s: "0.1" runs 5 steps and "1" runs 50, while a
		// blank line or a negative time runs none and only prints the screen.
		for (int i = (int)Math.Round(double.Parse(words.FirstOrDefault() ?? "0") / 0.02); i > 0; i--) Application.Step(0.02f);
		// The screen shows the time and level, then each object in the scene with its position and
		// facing, in the order the objects were created.
		return $"t={Time.time:F2} level={Application.loadedLevel}\n" + string.Concat(Application.scene.Select(g => $"{g.name} {g.transform.position} {g.transform.forward}\n"));
	}

	/// <summary>
	/// With inScene false the object stays out of the scene, so it never updates or prints and
	/// serves only as a template for Instantiate; turn is a yaw in degrees.
	/// </summary>
	static GameObject At(string name, float x, float y, float z, float turn = 0, bool inScene = true) {
		var g = new GameObject(name, inScene);
		g.transform.position = new Vector3(x, y, z);
		g.transform.rotation = Quaternion.Euler(0, turn, 0);
		return g;
	}

	static void Title() => At("Title", 0, 0, 0).AddComponent<TitleScreen>();

	static void Game() {
		At("StateManager", 0, 0, 0).AddComponent<StateManager>();
		var bullet = At("Bullet", 0, 0, 0, 0, false);
		bullet.AddComponent<Collider>();
		var body = bullet.AddComponent<Rigidbody>();
		bullet.AddComponent<BulletScript>();
		var soldier = At("Soldier", 0, 1, 0, 0, false);
		soldier.AddComponent<CharacterController>();
		var fighter = soldier.AddComponent<SoldierScript>();
		(fighter.projectile, fighter.speed, fighter.range, fighter.fireRange, fighter.bulletspeed, fighter.firingRate) = (body, 3, 30, 20, 20, 1);
		var player = At("Player", 0, 1, 0);
		player.tag = "Player";
		player.AddComponent<CharacterController>();
		player.AddComponent<CharacterMotor>();
		// The gun and the soldier template are both given the bullet template's Rigidbody as their
		// projectile.
		player.AddComponent<Gun>().projectile = body;
		var cam = At("Camera", 0, 30, -60);
		cam.AddComponent<Camera>();
		player.AddComponent<PlayerController>().cam = cam;
		var intro = cam.AddComponent<IntroScript>();
		// The follow camera starts disabled, and its height and distance put it 100 units above
		// and 1 unit behind the player.
		var follow = intro.smoothFollow = cam.AddComponent<SmoothFollow>();
		(follow.target, follow.height, follow.distance, follow.enabled) = (player.transform, 100, 1, false);
		var look = intro.lookAtMouse = cam.AddComponent<LookAtMouse>();
		(look.fpc, look.marker, look.enabled, intro.delayTime) = (player, At("Marker", 0, 0, 0), false, 1);
		var screen = cam.AddComponent<CameraScript>();
		screen.smoothFollow = follow;
		// A yaw of 180 degrees turns the door's forward to (0, 0, -1), facing the player's start
		// 40 units away.
		var door = At("Door", 0, 1, 40, 180);
		var spawner = door.AddComponent<DoorScript>();
		(spawner.spawnItem, spawner.range, spawner.spawnRate) = (soldier.transform, 50, 1);
		var sweep = door.AddComponent<Sweep>();
		(sweep.range, sweep.time) = (30, 4);
		// The two message objects sit far off the field, at z = -300 and z = 300.
		screen.deadmessage = At("DeadMessage", 0, 1, -300);
		var flare = At("Flare", -80, 1, 0);
		// The next line makes the flare's collider a trigger of radius 2, so anything that comes
		// within reach of it raises OnTriggerEnter rather than a collision.
		var smoke = flare.AddComponent<Collider>();
		(smoke.isTrigger, smoke.radius) = (true, 2);
		var signal = flare.AddComponent<SmokeFlare>();
		(signal.emitter, signal.target, signal.choppah) = (flare.AddComponent<ParticleEmitter>(), player, At("Choppah", -100, 60, -150));
		var choppah = (screen.choppah = signal.choppah).AddComponent<ChoppahScript>();
		(choppah.target, choppah.cam, choppah.endPoint) = (At("LandingZone", -70, 1, 0, 90), cam, At("EndPoint", -70, 80, 200, 45));
		screen.endmessage = At("EndMessage", 0, 1, 300);
	}
}
