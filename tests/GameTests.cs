/*
 * Xunit tests that drive the example's scene with Program.Run commands, then check objects, script
 * fields, Rigidbody sums and the captured console output. The constructor gives each test a fresh
 * PlayerPrefs file and a launch whose output goes into log, so the "plays" lines that AudioSource
 * writes can be asserted. Calling Launch again inside a test rebuilds the scene but keeps the same
 * file, which is how saved values are checked. GameObject.Find sees only active objects, so
 * Assert.Null here means hidden or removed.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

// One test a job of shared/JOBS.md, each from a fresh launch of the example's scene 0, driven by
// the start's own commands. The engine is static: the tests of this one class run one at a time.
public class GameTests {
	StringWriter log = new ();

	public GameTests () {
		// GetTempFileName creates an empty file, so the first read finds no entries. The path is
		// set before Launch, because Launch's Forget makes the next read use this path.
		PlayerPrefs.path = Path.GetTempFileName ();
		Launch ();
	}

	void Launch () {
		System.Console.SetOut (log);
		Engine.Launch (Program.Scene);
	}

	static void Play (params string[] lines) {
		foreach (var line in lines)
			Program.Run (line);
	}

	/// <summary>
	/// Unlike Program's Find, this gives null for a missing, inactive or removed object instead of
	/// throwing.
	/// </summary>
	static GameObject Find (string name) => GameObject.Find (name);
	static dontsc Dont => Find ("dont").GetComponent<dontsc> ();
	static spawner Spawner => Find ("spawner").GetComponent<spawner> ();
	/// <summary>
	/// The copy is active although the prefab is not. Its name ends in (Clone), which is the name
	/// the hit commands use.
	/// </summary>
	static GameObject Drop (GameObject prefab) => Object.Instantiate (prefab, new Vector3 (0, 10, 0), Quaternion.identity);

	[Fact]
	public void StartHidesTheMenusUnpausesAndStartsTheTimer () {
		Play ("wait 0.4");
		Assert.True (Dont.pausem.activeSelf);
		Play ("click GameMan StGame", "wait 1");
		Assert.Null (Find ("Oyna"));
		Assert.Null (Find ("Submenu"));
		Assert.False (Dont.pause);
		Assert.False (Dont.pausem.activeSelf);
		Assert.Contains ("plays click", log.ToString ());
		Assert.Equal ("1", Find ("timer").GetComponent<Text> ().text);
	}

	[Fact]
	public void TheTimerFreezesOnDeathAndTheBestScoreOutlivesTheLaunch () {
		Play ("click GameMan StGame", "wait 2", "hit Player drop", "wait 1");
		Assert.Equal ("2", Find ("timer").GetComponent<Text> ().text);
		Assert.Equal ("2", Find ("hs").GetComponent<Text> ().text);
		Launch ();
		// The expected 2.02 is the click's own frame plus the 100 frames of wait 2, read back
		// after the relaunch.
		Assert.Equal (2.02f, Dont.hs, 2);
	}

	[Fact]
	public void TheAxisTurnsAndPushesTheBallOnlyAfterTheStart () {
		var body = Find ("Player").GetComponent<Rigidbody> ();
		Play ("axis 1");
		Assert.Equal (default (Vector3), body.torque);
		Play ("click GameMan StGame");
		// Rigidbody only sums, so the totals count frames. One frame at axis 1 adds 1111 × 0.02 =
		// 22.22 of torque and 2 of force, and one frame at axis -1 is expected to bring both back
		// to zero.
		Assert.Equal (new Vector3 (1111 * 0.02f, 0, 0), body.torque);
		Assert.Equal (new Vector3 (2, 0, 0), body.force);
		Play ("axis -1");
		Assert.Equal (default (Vector3), body.torque);
		Assert.Equal (default (Vector3), body.force);
	}

	[Fact]
	public void TheSpawnerDropsOnTheLaneAfterHalfASecondAndSpeedsUpUntilDeath () {
		Play ("click GameMan StGame", "wait 0.4");
		// The click's frame plus 20 more is 0.42 s of play with nothing spawned yet. Ten more
		// frames must bring exactly one drop.
		Assert.DoesNotContain (Engine.Active, o => o.name.EndsWith ("(Clone)"));
		Play ("wait 0.2");
		var first = Assert.Single (Engine.Active, o => o.name is "thing(Clone)" or "kalkanup(Clone)").transform.position;
		Assert.Equal ((0, 10), (first.x, first.y));
		Assert.InRange (first.z, -7, 7);
		Assert.Equal (1, Spawner.settimer);
		foreach (var (time, interval) in new[] { (20f, 0.7f), (30f, 0.5f), (40f, 0.4f), (50f, 0.3f) }) {
			// realtime is set directly and one frame is run, so each pair gives the interval
			// expected once that much time has passed.
			Spawner.realtime = time;
			Play ("wait 0.02");
			Assert.Equal (interval, Spawner.settimer);
		}
		Play ("hit Player drop");
		Assert.Equal (0, Spawner.realtime);
	}

	[Fact]
	public void AThingSpinsLeavesAnEffectWhereItLandsAndGoesAfterFiveSeconds () {
		var landing = Drop (Spawner.thing);
		Play ("hit thing(Clone) Terrain");
		Assert.Equal (new Vector3 (5, 0, 0), landing.GetComponent<Rigidbody> ().torque);
		// landing still holds the removed object, and == null is true through the stub's Unity
		// null rule.
		Assert.True (landing == null);
		var effect = Find ("dp(Clone)");
		Assert.Matches ("plays dp[12]", log.ToString ());
		var untouched = Drop (Spawner.thing);
		// 3.1 s outlasts the landing's effect but not the untouched thing. Two seconds more pass
		// the five seconds since that thing was dropped.
		Play ("wait 3.1");
		Assert.True (effect == null);
		Assert.False (untouched == null);
		Play ("wait 2");
		Assert.True (untouched == null);
	}

	[Fact]
	public void DeathShowsTheMenusRemovesThePlayerAndPauses () {
		Find ("Player").GetComponent<player> ().Kalkan.SetActive (true);
		Play ("click GameMan StGame", "hit Player drop");
		foreach (var shown in new[] { "Submenu", "hs", "Again", "Ses", "scratch", "dp(Clone)" })
			Assert.NotNull (Find (shown));
		Assert.Null (Find ("Kalkan"));
		Assert.Null (Find ("Player"));
		Assert.True (Dont.pause);
		Assert.Equal (1, Dont.deathcount);
		Play ("wait 0.3");
		Assert.True (Dont.pausem.activeSelf);
		Assert.False (Dont.scratch.activeSelf);
	}

	[Fact]
	public void AnAdvertShowsOnTheDeathThatFindsSixAndResetsTheCount () {
		// shows is static and shared by every test, so only its change is asserted. Starting from
		// 5, the first death brings no advert; the second is expected to show one and leave the
		// count at 1.
		var shows = Advertisement.shows;
		Dont.deathcount = 5;
		Play ("click GameMan StGame", "hit Player drop");
		Assert.Equal (shows, Advertisement.shows);
		Play ("click GameMan RestartGame", "click GameMan StGame", "hit Player drop");
		Assert.Equal (shows + 1, Advertisement.shows);
		Assert.Equal (1, Dont.deathcount);
	}

	[Fact]
	public void NoAdsStopsAdvertsInThisRunAndAfterTheNextLaunch () {
		var shows = Advertisement.shows;
		Play ("click dont noadaction");
		// Six deaths are already counted, yet noadaction must keep the advert away, and noad must
		// still read 1 after the relaunch.
		Dont.deathcount = 6;
		Play ("click GameMan StGame", "hit Player drop");
		Assert.Equal (shows, Advertisement.shows);
		Launch ();
		Assert.Equal (1, Dont.noad);
	}

	[Fact]
	public void APickupSpinsBreaksOnTheGroundAndShieldsThePlayer () {
		var dropped = Drop (Spawner.kalkanobj);
		Play ("hit kalkanup(Clone) Terrain");
		Assert.Equal (new Vector3 (-5, 0, 0), dropped.GetComponent<Rigidbody> ().torque);
		Assert.True (dropped == null);
		Assert.NotNull (Find ("part(Clone)"));
		Drop (Spawner.kalkanobj);
		Play ("hit Player kalkanup(Clone)");
		Assert.NotNull (Find ("Kalkan"));
		Assert.Contains ("plays kalkanses", log.ToString ());
		Assert.Null (Find ("kalkanup(Clone)"));
		Assert.NotNull (Find ("kalkanpart(Clone)"));
	}

	[Fact]
	public void TheShieldSitsOnThePlayerAndKnocksAThingAway () {
		var shield = Find ("Player").GetComponent<player> ().Kalkan;
		shield.SetActive (true);
		Find ("Player").transform.position = new Vector3 (1, 2, 3);
		var falling = Drop (Spawner.thing);
		Play ("hit Kalkan thing(Clone)");
		Assert.Equal (new Vector3 (1, 2, 3), shield.transform.position);
		Assert.Equal (new Vector3 (100, 300, 0), falling.GetComponent<Rigidbody> ().force);
		Assert.NotNull (Find ("Player"));
		Play ("wait 0.3");
		Assert.False (shield.activeSelf);
	}

	[Fact]
	public void TheCameraFollowsThePlayersZAndShakesForItsLength () {
		var camera = Camera.main.transform;
		Find ("Player").transform.position = new Vector3 (1, 2, 4);
		Play ("wait 0.02");
		// Only z follows the player: the player's x of 1 and y of 2 leave the camera's x and y at
		// 0.
		Assert.Equal (new Vector3 (0, 0, 4), camera.position);
		Play ("hit Player drop", "wait 0.2");
		var z = camera.position.z;
		Assert.NotEqual (4, z);
		Play ("wait 0.2");
		Assert.Equal (z, camera.position.z);
		Play ("key T");
		// After key T, the camera is expected to move in steps under 0.1 a frame and end away from
		// where the shake left it.
		for (int i = 0; i < 9; i++) {
			var before = camera.position.z;
			Play ("wait 0.02");
			Assert.InRange (camera.position.z - before, -0.1f, 0.1f);
		}
		Assert.NotEqual (z, camera.position.z);
	}

	[Fact]
	public void TheSoundToggleFlipsTheFlagTheColourAndTheMusic () {
		var sestext = Find ("sestext").GetComponent<Text> ();
		var ses = Find ("Ses").GetComponent<Image> ();
		Play ("click GameMan StGame");
		Assert.Equal (Color.green, sestext.color);
		Assert.Equal ("seson", ses.sprite.name);
		Assert.True (Dont.sesobje.activeSelf);
		Play ("click GameMan seschanger");
		Assert.Contains ("plays sesclick", log.ToString ());
		Assert.False (Dont.ses);
		Assert.Equal (Color.yellow, sestext.color);
		Play ("hit Player drop");
		Assert.False (Dont.sesobje.activeSelf);
		Assert.Equal ("sesoff", ses.sprite.name);
	}

	[Fact]
	public void RestartBuildsAFreshSceneAndKeepsTheOneDont () {
		var kept = Dont;
		Play ("click GameMan StGame", "click GameMan seschanger", "wait 1", "hit Player drop", "click GameMan RestartGame");
		Assert.Same (kept, Dont);
		Assert.Single (Object.FindObjectsOfType (typeof (dontsc)));
		Assert.NotNull (Find ("Player"));
		Assert.NotNull (Find ("Oyna"));
		Assert.Equal (0, Find ("GameMan").GetComponent<main> ().timerfield);
		Assert.Equal (0, Spawner.realtime);
		Assert.True (kept.hs > 1);
		Assert.Equal (1, kept.deathcount);
		Assert.False (kept.ses);
	}

	[Fact]
	public void ThePanelButtonsSetTheAnimatorState () {
		var panel = Find ("APanel").GetComponent<Animator> ();
		Play ("click GameMan setuiint");
		Assert.Equal (1, panel.GetInteger ("state"));
		Play ("click GameMan setuiint2");
		Assert.Equal (0, panel.GetInteger ("state"));
	}

	[Fact]
	public void EscapeQuitsAndLogsTheBestScore () {
		Dont.hs = 7.4f;
		Play ("wait 0.02", "key Escape");
		Assert.False (Engine.running);
		// The best score of 7.4 is expected to be logged as 7, after "quit", each on its own line.
		Assert.Contains ("quit\n7\n", log.ToString ());
	}
}
