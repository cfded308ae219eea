// The game's jobs, each played from Play.Start.
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests {
	/// <summary>
	/// Looks only at scene objects, so prototypes such as the shell and the time drop never appear.
	/// </summary>
	static T[] All<T>() where T : Component => Application.objects.Select(g => g.GetComponent<T>()).Where(c => c != null).ToArray();
	static T Find<T>() where T : Component => All<T>().FirstOrDefault();
	/// <summary>
	/// Releases the keys afterwards, so any later Run plays with nothing held.
	/// </summary>
	static void Hold(float seconds, params KeyCode[] keys) { Input.Hold(keys); Application.Run(seconds); Input.Hold(); }
	/// <summary>
	/// Runs two frames, yet only the first can press a button, since the click is cleared after
	/// that frame's OnGUI.
	/// </summary>
	static void Click(string text) { GUI.click = text; Application.Run(0.04f); }
	static void Begin(float seconds) { Play.Start(); Application.Run(seconds); }
	/// <summary>
	/// At 3.1 seconds the first enemy exists, while the spawner test finds none at 2.9 seconds. Two
	/// seconds of firing forward then kill it, and the copied drop is returned.
	/// </summary>
	static TimeDrop Kill() { Begin(3.1f); Hold(2, KeyCode.UpArrow); return Find<TimeDrop>(); }

	[Fact]
	public void WasdPushesAndSpinsTheBallUpToSpeed20() {
		Play.Start();
		var body = Find<Player>().rigidbody;
		Hold(1, KeyCode.W, KeyCode.D);
		Hold(2, KeyCode.A, KeyCode.S);
		Assert.Equal("(-10.4, 0.0, -10.4) (-10.0, 0.0, 10.0)", body.velocity + " " + body.angularVelocity);
		Hold(4, KeyCode.W);
		Assert.InRange(body.velocity.magnitude, 19.8f, 20.2f);
	}

	[Fact]
	public void ClockDropsASecondEachSecondAndEndsTheRunUnderOne() {
		Begin(1.1f);
		Assert.Equal("Time: 59 sec", GUI.texts.Single());
		Find<Player>().seconds = 0.5f;
		Application.Run(0.04f);
		Assert.StartsWith("You ran out of time!", GUI.texts[0]);
	}

	[Fact]
	public void PauseFreezesBodiesAndTheShopSellsUpgradesForSeconds() {
		Begin(3.1f);
		var p = Find<Player>();
		Hold(0.1f, KeyCode.U);
		Assert.True(p.rigidbody.isKinematic && Find<EnemyAI>().rigidbody.isKinematic);
		Click("Firerate");
		Click("Damage");
		Click("projectile");
		// The 15 is three purchases at 5 each, and each price then rises to 6.
		Assert.Equal((60 - 3 - 15f, 6, 6, 6), (p.seconds, p.ratePrice, p.dmgPrice, p.speedPrice));
		Assert.Equal(0.28f, Find<WeaponSpawner>().coolamount, 4);
		Hold(0.1f, KeyCode.U);
		Assert.False(p.rigidbody.isKinematic || Find<EnemyAI>().rigidbody.isKinematic);
		Hold(0.02f, KeyCode.UpArrow);
		// One Damage purchase raises shot damage from 1 to 1.5, and one projectile purchase raises
		// speed from 20 to 20.5.
		Assert.Equal((1.5f, 20.5f), (Find<Shot>().damageamount, Find<Shot>().speed));
		Assert.Single(GUI.texts);
	}

	[Fact]
	public void ArrowsFireShellsThatFlyAndExpireFromALevelMount() {
		Play.Start();
		Hold(0.1f, KeyCode.RightArrow);
		Assert.Equal(2.6f, All<Shot>().Single().transform.position.x, 3);
		Application.Run(1);
		// The player's shell is built with selfdest 1, so one more second removes it.
		Assert.Empty(All<Shot>());
		Hold(1, KeyCode.W);
		Hold(0.02f, KeyCode.UpArrow);
		Assert.True(Find<Shot>().transform.forward.z > 0.999f);
	}

	[Fact]
	public void ShellsDamageWhatTheyHitAndAreGone() {
		Begin(3.1f);
		var enemy = Find<EnemyAI>();
		enemy.Shootcool = 0;
		Hold(0.02f, KeyCode.UpArrow);
		Application.Run(1.5f);
		// Health drops from 3 to 2. The 5 seconds lost match the damage of the enemy's shell that
		// Play.Arena builds, and Shootcool 0 lets it fire at once.
		Assert.Equal((2f, 60 - 4 - 5f), (enemy.health, Find<Player>().seconds));
	}

	[Fact]
	public void SpawnerSendsEnemiesThatChaseLevelAndFire() {
		Begin(2.9f);
		Assert.Empty(All<EnemyAI>());
		Application.Run(0.2f);
		var enemy = Find<EnemyAI>();
		Find<Player>().transform.position = new Vector3(5, 5, 0);
		Application.Run(3);
		// The player is raised to y 5, yet the enemy's forward keeps y at 0, so it turns only on
		// the level plane.
		Assert.True(enemy.transform.forward.x > 0 && enemy.transform.forward.y == 0);
		Assert.InRange(enemy.rigidbody.velocity.magnitude, 4.9f, 5.1f);
		Application.Run(11);
		// After firing, the cooldown is back near the 15 that Play.Arena sets.
		Assert.InRange(enemy.Shootcool, 14, 15);
		Application.Run(16);
		Assert.Equal(2, All<EnemyAI>().Length);
	}

	[Fact]
	public void KilledEnemyPaysFivePointsAndDropsTime() {
		var drop = Kill();
		Assert.Empty(All<EnemyAI>());
		Assert.Equal(5, Find<Points>().points);
		Assert.InRange(drop.transform.position.z, 8, 12);
	}

	[Fact]
	public void TouchingATimeDropGivesThreeSeconds() {
		Kill();
		Hold(1.2f, KeyCode.W);
		Application.Run(1);
		Assert.Empty(All<TimeDrop>());
		// 7 seconds have elapsed since the start, and touching the drop adds 3.
		Assert.Equal(60 - 7 + 3, Find<Player>().seconds);
	}

	[Fact]
	public void ScoreScreenShowsTheKeptScoreRestartsAndExits() {
		Kill();
		Hold(0.1f, KeyCode.U);
		Click("Damage");
		Find<Player>().seconds = 0;
		Application.Run(0.04f);
		Assert.EndsWith("your score was:5", GUI.texts[0]);
		Click("Exit");
		Assert.True(Application.quit);
		Click("Restart?");
		Assert.Equal((0, "Time: 60 sec"), (All<Points>().Single().points, GUI.texts[0]));
		Hold(0.02f, KeyCode.UpArrow);
		// The Damage upgrade bought before the score screen does not carry into the restarted
		// level.
		Assert.Equal(1, Find<Shot>().damageamount);
	}
}
