/*
 * Drives whole scenes through the static Engine, one frame at a time, and asserts on the objects,
 * preferences and console output that result. Every test starts from Reset, because GameConstants,
 * PlayerPrefs, Time and the platform keep their values between tests. Mission loads the game scene
 * for a level, and Shoot, RunUntil and Output act on it.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Each job through the scenes that the start registers, driven as its commands drive them.
public class GameTests {
	/// <summary>
	/// Registers the scenes and puts back every static value the game reads. LinuxPlayer keeps Menu
	/// on its non-Android path.
	/// </summary>
	static void Reset () {
		Scenes.Register ();
		PlayerPrefs.DeleteAll ();
		GameConstants.levelNo = 1;
		GameConstants.totalKills = 0;
		GameConstants.isGamePaused = false;
		Time.timeScale = 1;
		Application.platform = RuntimePlatform.LinuxPlayer;
	}

	/// <summary>
	/// Sets levelNo after Reset, which sets it to 1. The one frame lets the scene's start code run
	/// before the Sniper's FPS is read.
	/// </summary>
	static FPS Mission (int level) {
		Reset ();
		GameConstants.levelNo = level;
		Application.LoadLevel ("newTesting4");
		Engine.Frame ();
		return Get ("Sniper").GetComponent<FPS> ();
	}

	/// <summary>
	/// Returns null when no object has the name. The tests rely on this to see that a bullet was
	/// never spawned or that a prisoner was removed.
	/// </summary>
	static GameObject Get (string name) {
		return Engine.Objects.FirstOrDefault (g => g.name == name);
	}

	/// <summary>
	/// The first child's Animation is where hoMove also plays walkAnim.
	/// </summary>
	static Animation Model (string enemy) {
		return Get (enemy).transform.GetChild (0).GetComponent<Animation> ();
	}

	// As the start's aim and send commands do.
	static void Shoot (string enemy, string part) {
		// Aims the player camera at the named child part before sending Fire, so the part hit
		// follows from where the camera looks.
		Get ("Sniper").GetComponent<FPS> ().playerCamera.transform.LookAt (Get (enemy).transform.Find (part).position);
		Get ("Sniper").SendMessage ("Fire");
		Engine.Frame ();
	}

	/// <summary>
	/// Stops after 10000 frames and asserts afterwards, so a state that never arrives fails the
	/// test instead of hanging it.
	/// </summary>
	static void RunUntil (Func<bool> done) {
		for (int i = 0; i < 10000 && !done (); i++)
			Engine.Frame ();
		Assert.True (done ());
	}

	static string Output (Action play) {
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		play ();
		Console.SetOut (console);
		return output.ToString ();
	}

	static void Menu () {
		Application.LoadLevel ("Menu");
		Engine.Frame ();
		Engine.Press (KeyCode.Escape);
		Engine.Frame ();
	}

	[Fact]
	public void MenuShowsAdsStartsAnalyticsAndPlays () {
		Reset ();
		string output = Output (Menu);
		Assert.Contains (MoPubAds._interstitialOnStartId + " shown", output);
		Assert.Contains ("Analytics started", output);
		Assert.Contains (MoPubAds._interstitialOnExit + " shown", output);
		Assert.DoesNotContain ("Dialog", output);
		Get ("Menu").SendMessage ("MenuEvents", "Play");
		Assert.Equal ("LevelSelectionScene", Application.loadedLevelName);

		Application.platform = RuntimePlatform.Android;
		output = Output (Menu);
		Assert.Contains ("CreateExitDialog", output);
		Assert.Contains ("ShowExitDialog", output);
	}

	[Fact]
	public void LevelSelectionShowsUnlockedLevelsAndStartsTheChosenOne () {
		Reset ();
		// Stored 2 unlocks levels 1 to 3 and titles Level 3. Choosing level5 stores CurrentLevel
		// 4, one below levelNo.
		PlayerPrefs.SetInt ("MyLevels", 2);
		Application.LoadLevel ("LevelSelectionScene");
		Engine.Frame ();
		for (int i = 1; i <= 10; i++)
			Assert.Equal (i <= 3, Get ("level" + i).activeSelf);
		Assert.Equal ("Level 3", Get ("Title").GetComponent<UnityEngine.UI.Text> ().text);
		Get ("LevelSelection").SendMessage ("buttonEvents", "level5");
		Assert.Equal ("Level 5", Get ("Title").GetComponent<UnityEngine.UI.Text> ().text);
		Get ("LevelSelection").SendMessage ("buttonEvents", "select");
		Assert.Equal (5, GameConstants.levelNo);
		Assert.Equal (4, PlayerPrefs.GetInt ("CurrentLevel"));
		Assert.Equal ("LoadingScreen", Application.loadedLevelName);
		Engine.Frame ();
		Assert.Equal ("newTesting4", Application.loadedLevelName);
	}

	[Fact]
	public void OnlyTheChosenLevelsObjectiveIsShown () {
		Mission (3);
		for (int i = 1; i <= 10; i++)
			Assert.Equal (i == 3, Get ("Objective" + i).activeSelf);
	}

	[Fact]
	public void BodyShotWoundsAndHeadShotKillsThroughTheBullet () {
		// A body shot halves the health bar and spawns no bullet. A head shot spawns a moving
		// Bullet(Clone), turns off firing and the player camera until the kill is done, then
		// restores both.
		FPS player = Mission (1);
		Enemy terrorist = Get ("Terrorist1").GetComponent<Enemy> ();
		Shoot ("Terrorist1", "Body");
		Assert.Equal (0.5f, terrorist.enemyHealthBar.transform.localScale.x);
		Assert.False (terrorist.isHit);
		Assert.Null (Get ("Bullet(Clone)"));

		Shoot ("Terrorist1", "Head");
		Assert.False (GameConstants.isFireEnabled);
		Assert.False (player.playerCamera.GetComponent<Camera> ().enabled);
		Vector3 start = Get ("Bullet(Clone)").transform.position;
		Engine.Run (1);
		Assert.True ((Get ("Bullet(Clone)").transform.position - start).magnitude > 1);
		RunUntil (() => terrorist.isHit);
		Assert.Equal ("Death", Model ("Terrorist1").clip.name);
		Assert.Equal (1, PlayerPrefs.GetInt ("TotalKills"));
		Assert.Equal ("1", player.kills.text);
		RunUntil (() => GameConstants.isFireEnabled);
		Assert.True (player.playerCamera.GetComponent<Camera> ().enabled);
		Assert.False (GameConstants.isGameOver);
	}

	[Fact]
	public void KillingBothTerroristsUnlocksTheNextLevel () {
		// Level 10 leaves MyLevels at 9, because it is capped by Math.Min at 9.
		foreach (int level in new [] { 3, 10 }) {
			Mission (level);
			Shoot ("Terrorist1", "Head");
			RunUntil (() => GameConstants.isFireEnabled);
			Shoot ("Terrorist2", "Head");
			RunUntil (() => GameConstants.isGameOver);
			Assert.Equal (Math.Min (level, 9), PlayerPrefs.GetInt ("MyLevels"));
		}
	}

	[Fact]
	public void ShotPrisonerBecomesADeadBody () {
		Mission (1);
		Shoot ("Prisoner", "Head");
		RunUntil (() => Get ("Prisoner") == null);
		Assert.False (Get ("DeadBody(Clone)").GetComponent<Rigidbody> ().isKinematic);
	}

	[Fact]
	public void EnemiesAnswerFireAndFreezeInAPause () {
		// Wounding Terrorist1 makes it fire in place and sends Terrorist2 running at speed 10
		// until it fires too. A pause freezes animation speed and the bullet. Space and V switch
		// Time.timeScale to 0 and back to 1.
		Mission (1);
		Shoot ("Terrorist1", "Body");
		Assert.Equal ("Firing", Model ("Terrorist1").clip.name);
		Vector3 standing = Get ("Terrorist1").transform.position;
		Engine.Run (1);
		Assert.Equal (standing, Get ("Terrorist1").transform.position);
		Assert.Equal ("RunLoop", Model ("Terrorist2").clip.name);
		Assert.Equal (10, Get ("Terrorist2").GetComponent<hoMove> ().speed);
		Engine.Run (5);
		Assert.Equal ("Firing", Model ("Terrorist2").clip.name);

		GameConstants.isGamePaused = true;
		Engine.Frame ();
		Assert.Equal (0, Model ("Terrorist2") ["Firing"].speed);
		GameConstants.isGamePaused = false;
		Engine.Frame ();
		Assert.Equal (1, Model ("Terrorist2") ["Firing"].speed);

		Shoot ("Terrorist1", "Body");
		GameConstants.isGamePaused = true;
		Engine.Frame ();
		Vector3 stopped = Get ("Bullet(Clone)").transform.position;
		Engine.Run (1);
		Assert.Equal (stopped, Get ("Bullet(Clone)").transform.position);

		Engine.Press (KeyCode.Space);
		Engine.Frame ();
		Assert.Equal (0, Time.timeScale);
		Engine.Press (KeyCode.V);
		Engine.Frame ();
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void EnemyBurstsCostHealthUntilTheMissionFails () {
		FPS player = Mission (1);
		// A fixed seed makes the enemy bursts repeat, so the first hit costs exactly 20. Setting
		// health to 20 then lets the next hit end the mission.
		UnityEngine.Random.InitState (1);
		Shoot ("Terrorist1", "Body");
		RunUntil (() => player.health < 100);
		Assert.Equal (80, player.health);
		Assert.False (GameConstants.isGameOver);
		player.health = 20;
		RunUntil (() => player.health < 20);
		Assert.True (GameConstants.isGameOver);
	}
}
