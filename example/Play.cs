// The host's part: builds the two levels in code and plays typed commands.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds every level in code, and reads one command per line to drive the stub engine's frame
/// loop.
/// </summary>
public static class Play {
	/// <summary>
	/// The player's shell prototype. Start sets it before the first frame, so Arena, which runs
	/// inside that frame, can hand it to the player and the weapon.
	/// </summary>
	static GameObject shell;

	public static void Start() {
		// Clearing the object list lets Start be called again, as each test does, from an empty
		// scene.
		Application.objects.Clear();
		// Index 0 builds the arena. Index 1 only builds an object carrying a Fail component.
		Application.levels = new() { Arena, () => new GameObject("Fail").AddComponent<Fail>() };
		// Shell objects are made outside the scene, so they get no Start or Update and act only as
		// templates for copies.
		shell = Shell(20, 1, 1);
		// LoadLevel only records the index, and Run(0) still plays one frame, which builds the
		// arena and starts its objects.
		Application.LoadLevel(0);
		Application.Run(0);
	}

	static void Arena() {
		new GameObject("Points") { tag = "Points" }.AddComponent<Points>();
		// The drop and the enemy are built outside the scene, so only their copies, not these
		// prototypes, are found by tag or type searches.
		var drop = new GameObject("TimeDrop", false);
		drop.AddComponent<Collider>().isTrigger = true;
		drop.AddComponent<TimeDrop>();
		var enemy = new GameObject("Enemy", false) { tag = "Enemy" };
		enemy.AddComponent<Collider>();
		enemy.AddComponent<Rigidbody>().drag = 0.5f;
		var ai = enemy.AddComponent<EnemyAI>();
		ai.speed = 5; ai.health = 3; ai.Shootcool = 15; ai.Shot = Shell(10, 3, 5); ai.TimeDrop = drop;

		var player = new GameObject("Player") { tag = "Player" };
		player.AddComponent<Collider>();
		player.AddComponent<Rigidbody>().drag = 0.2f;
		var mount = new GameObject("WeaponSpawner") { transform = { parent = player.transform } };
		var weapon = mount.AddComponent<WeaponSpawner>();
		weapon.smooth = 50; weapon.coolamount = 0.3f; weapon.shell = shell;
		// Each spawn point sits one unit out along its turned forward, so yaw 90 gives
		// localPosition (1, 0, 0) and yaw 270 gives (-1, 0, 0).
		weapon.forwardspawn = Spawn(mount, 0); weapon.rightspawn = Spawn(mount, 90); weapon.backspawn = Spawn(mount, 180); weapon.leftspawn = Spawn(mount, 270);
		var p = player.AddComponent<Player>();
		p.speed = 10; p.seconds = 60; p.ratePrice = p.dmgPrice = p.speedPrice = 5; p.BasicShot = shell; p.WeaponSpawner = mount;

		var spawner = new GameObject("Spawner") { transform = { position = new Vector3(0, 0, 12) } }.AddComponent<Spawner>();
		spawner.cool = 3; spawner.Enemy = enemy;
	}

	static GameObject Shell(float speed, float selfdest, float damageamount) {
		var g = new GameObject("Shell", false);
		var s = g.AddComponent<Shot>();
		s.speed = speed; s.selfdest = selfdest; s.damageamount = damageamount;
		return g;
	}

	static GameObject Spawn(GameObject mount, float yaw) {
		var turn = Quaternion.Euler(new Vector3(0, yaw, 0));
		return new GameObject("Spawn") { transform = { parent = mount.transform, localRotation = turn, localPosition = turn * Vector3.forward } };
	}

	public static void Main() {
		Start();
		// Stops when the game quits or input ends.
		for (string line; !Application.quit && (line = Console.ReadLine()) != null;) {
			var words = line.Split(' ', 2);
			// Keys are joined with '+', so "W+D 1" holds W and D for one second. A lone "-" holds
			// nothing.
			var keys = words[0] == "-" ? new string[0] : words[0].Split('+');
			// All keys are released first, so a click command plays with no key held.
			Input.Hold();
			// 0.04 seconds is two frames, but GUI.click is cleared after the first frame's OnGUI,
			// so only that frame can match a button.
			if (words[0] == "click" && words.Length == 2) {
				GUI.click = words[1];
				Application.Run(0.04f);
			} else if (words.Length == 2 && float.TryParse(words[1], out var seconds) && keys.All(Enum.GetNames<KeyCode>().Contains)) {
				// This branch is reached only when every key is a KeyCode name, so the parse here
				// cannot fail.
				Input.Hold(keys.Select(Enum.Parse<KeyCode>).ToArray());
				Application.Run(seconds);
			} else {
				Console.WriteLine("usage: KEYS SECONDS | click TEXT");
				// Skips printing the scene when the command is bad.
				continue;
			}
			GUI.texts.ForEach(Console.WriteLine);
			// Only root objects are printed, so the weapon mount and its spawn points are left
			// out.
			foreach (var g in Application.objects.Where(g => g.transform.parent == null)) Console.WriteLine(g.name + " " + g.transform.position);
		}
	}
}
