// The scenes, built in code for the start and the tests; the art is left out.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {
	/// <summary>
	/// Each entry runs when Application.LoadLevel gets that name, after the old scene's objects are
	/// removed; MyGunStore builds nothing, so loading it leaves an empty scene.
	/// </summary>
	public static void Register () {
		Engine.Scenes ["Menu"] = () => new GameObject ("Menu").AddComponent<Menu> ();
		Engine.Scenes ["LevelSelectionScene"] = LevelSelection;
		Engine.Scenes ["LoadingScreen"] = () => new GameObject ("LoadingScreen").AddComponent<MyLoadingScreen> ();
		Engine.Scenes ["MyGunStore"] = () => { };
		Engine.Scenes ["newTesting4"] = Mission;
	}

	/// <summary>
	/// The parent is set before localPosition, so the position is relative to the parent: a child
	/// at (0, 1.7, 0) of a root at (0, 0, 20) sits at (0, 1.7, 20).
	/// </summary>
	static GameObject Make (string name, Transform parent = null, Vector3 position = default (Vector3)) {
		GameObject g = new GameObject (name);
		g.transform.parent = parent;
		g.transform.localPosition = position;
		return g;
	}

	static Text Label (string name, string text = "", Transform parent = null) {
		Text label = Make (name, parent).AddComponent<Text> ();
		label.text = text;
		return label;
	}

	static void LevelSelection () {
		newLevelSelection selection = new GameObject ("LevelSelection").AddComponent<newLevelSelection> ();
		// Ten entries each; index i is shown as level i + 1, so index 0 is "Level 1" with button
		// level1.
		selection.level_title = new string [10];
		selection.level_description = new string [10];
		selection.Buttons = new GameObject [10];
		for (int i = 0; i < 10; i++) {
			selection.level_title [i] = "Level " + (i + 1);
			selection.level_description [i] = "Take out the terrorists of mission " + (i + 1);
			selection.Buttons [i] = new GameObject ("level" + (i + 1));
		}
		selection.title = Label ("Title");
		selection.description = Label ("Description");
		selection.cash = Label ("Cash");
		selection.guns = new [] { new GameObject ("Gun1"), new GameObject ("Gun2"), new GameObject ("Gun3") };
	}

	static GameObject Audio (string name) {
		GameObject audio = new GameObject (name);
		audio.AddComponent<AudioSource> ();
		return audio;
	}

	static void Mission () {
		new GameObject ("Timer") { tag = "Timer" }.AddComponent<Timer> ();
		new GameObject ("FireTimer") { tag = "fireTimer" }.AddComponent<Timer> ();
		// The Text child starts inactive, so the show command and GameObject.Find skip it until
		// something activates it.
		Label ("Text", "Head Shot", new GameObject ("HeadshotText2").transform).gameObject.SetActive (false);
		// Named after GameConstants.SelectedWeaponName so the aim command finds the player by
		// name.
		FPS player = new GameObject (GameConstants.SelectedWeaponName).AddComponent<FPS> ();
		// The camera sits 1.7 above the player, the height of each enemy's Head centre, so from
		// the origin a level shot along z meets Terrorist1's head at (0, 1.7, 20).
		player.playerCamera = Make ("PlayerCamera", player.transform, new Vector3 (0, 1.7f, 0));
		player.playerCamera.AddComponent<Camera> ();
		player.kills = Label ("Kills");
		for (int i = 1; i <= 10; i++)
			new GameObject ("Objective" + i).AddComponent<showingObjectives> ().level = i;

		// The bullet is built inactive, so the engine runs none of its scripts; FPS.Fire
		// instantiates an active copy whose inactive camera and trail children stay inactive.
		GameObject bullet = new GameObject ("Bullet");
		bullet.AddComponent<Rigidbody> ();
		Bullet flight = bullet.AddComponent<Bullet> ();
		flight.bulletBloodImpactAudio = Audio ("BulletImpactAudio");
		flight.enemyDeathAudio = Audio ("EnemyDeathAudio");
		Make ("BulletMesh", bullet.transform).AddComponent<MeshRenderer> ();
		Make ("BulletCamera", bullet.transform).AddComponent<Camera> ().gameObject.SetActive (false);
		Make ("Trail", bullet.transform).SetActive (false);
		bullet.SetActive (false);
		player.bulletPrefab = bullet;

		// The dead body and blood effect are also inactive templates; the blood one is reachable
		// only through Resources.Load with exactly this path.
		GameObject deadBody = new GameObject ("DeadBody");
		deadBody.AddComponent<Animator> ();
		deadBody.AddComponent<Rigidbody> ();
		deadBody.SetActive (false);
		GameObject blood = new GameObject ("impactBlood");
		blood.AddComponent<ParticleSystem> ();
		Make ("Drops", blood.transform).AddComponent<ParticleSystem> ();
		blood.SetActive (false);
		Engine.Assets ["3D/BulletImpacts/Resources/effects/impactBlood"] = blood;
		Engine.Assets ["Sound/head hit"] = new AudioClip { name = "head hit" };
		Engine.Assets ["Images/deerwounded"] = new Texture { name = "deerwounded" };

		GameObject fireAudio = Audio ("EnemyFireAudio");
		// Both walkers share one fire audio; Terrorist1 starts at (0, 0, 20) with waypoints 4
		// units to each side at speed 1.
		Walk (AddEnemy ("Terrorist1", new Vector3 (0, 0, 20), Enemy.EnemyType.StandAndFire, player), fireAudio, 1, new Vector3 (4, 0, 20), new Vector3 (-4, 0, 20));
		Walk (AddEnemy ("Terrorist2", new Vector3 (12, 0, 18), Enemy.EnemyType.RunAndFire, player), fireAudio, 1.5f, new Vector3 (12, 0, 8), new Vector3 (8, 0, 4));
		// The prisoner gets no mover or firing script, and its Prisoner category keeps it out of
		// the terrorists FPS.Fire counts when deciding whether a kill ends the mission.
		Enemy prisoner = AddEnemy ("Prisoner", new Vector3 (-6, 0, 15), Enemy.EnemyType.Stand, player);
		prisoner.enemycat = Enemy.Enemycategory.Prisoner;
		prisoner.currentAnimation_ = Enemy.CurrentAnimation.Idle;
		prisoner.deadBody = deadBody;
	}

	// Children in the order the scripts look them up: the model first, its camera second.
	static Enemy AddEnemy (string name, Vector3 position, Enemy.EnemyType type, FPS player) {
		GameObject root = Make (name, null, position);
		Animation model = Make ("Model", root.transform).AddComponent<Animation> ();
		foreach (string clip in new [] { "Walk", "Idle", "Firing", "Death", "RunLoop" })
			model.AddClip (new AnimationClip { name = clip }, clip);
		Make ("EnemyCamera", root.transform).AddComponent<Camera> ().gameObject.SetActive (false);
		Enemy enemy = root.AddComponent<Enemy> ();
		enemy.enemyType = type;
		enemy.target_fps = player.transform;
		enemy.enemyHealthBar = Make ("bar", Make ("enemyhealth", root.transform, new Vector3 (0, 2.1f, 0)).transform);
		foreach (string part in new [] { "Head", "Body" }) {
			// FPS.Fire takes the Enemy from the hit collider's parent, so Head (radius 0.15 at
			// 1.7) and Body (radius 0.4 at 1) must be direct children of the root.
			GameObject collider = Make (part, root.transform, new Vector3 (0, part == "Head" ? 1.7f : 1, 0));
			collider.tag = "EnemyCollider";
			collider.AddComponent<SphereCollider> ().radius = part == "Head" ? 0.15f : 0.4f;
		}
		Make ("MuzzleFlash", root.transform, new Vector3 (0, 1.4f, 0.5f));
		return enemy;
	}

	static void Walk (Enemy enemy, GameObject fireAudio, float speed, params Vector3[] path) {
		hoMove move = enemy.gameObject.AddComponent<hoMove> ();
		move.waypoints = path;
		move.speed = speed;
		move.StopAtPoint = new float [path.Length];
		// GetChild (0) relies on AddEnemy making Model the first child, and Find below on
		// MuzzleFlash being a direct child.
		move.walkAnim = enemy.transform.GetChild (0).GetComponent<Animation> ().GetClip ("Walk");
		EnemyFiring firing = enemy.gameObject.AddComponent<EnemyFiring> ();
		firing.prefab_fireEffect = enemy.transform.Find ("MuzzleFlash").gameObject;
		firing.fireAudio = fireAudio;
	}
}
