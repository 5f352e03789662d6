// The start: the host's part, which Unity's editor and scene files do for the game. It builds the scenes
// that the scripts load by name and the prefabs they load or are handed, with blank art, then plays them
// from typed commands, one a line (see README).
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host {
	/// <summary>
	/// Each PlayerLoop.Frame call below is passed this step, so one simulated second is 60 frames.
	/// </summary>
	public const float FrameTime = 1 / 60f;

	public static void Main () {
		Start ();
		string line;
		// ReadLine gives null at the end of input, so a piped command file ends the program once
		// its last line has run.
		while ((line = Console.ReadLine ()) != null)
			Command (line);
	}

	/// <summary>Registers the scenes and prefabs, loads the menu and runs its first frame.</summary>
	public static void Start () {
		// The keys are the names the scripts pass to SceneManager.LoadScene. Strzelnica and Hard
		// share one builder, so both get the same layout.
		SceneManager.builders["GameOptions"] = Menu;
		SceneManager.builders["Strzelnica"] = Range;
		SceneManager.builders["Hard"] = Range;
		SceneManager.builders["Trening"] = Practice;
		// The prefabs are registered before the first scene is built, because the builders fetch
		// them with Resources.Load by name.
		Prefabs ();
		SceneManager.LoadScene ("GameOptions");
		// One frame runs here, so the menu has already run a frame before the first command is
		// read.
		PlayerLoop.Frame (FrameTime);
	}

	public static void Command (string line) {
		// Splitting into at most three parts keeps everything after the second word as one
		// argument, so "click Say hello world" gives "click", "Say" and "hello world". Repeated
		// spaces are dropped, and a blank line gives no parts, so it is neither echoed nor run.
		string[] w = line.Split (' ', 3, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
			return;
		Console.WriteLine ("> " + line.Trim ());
		try {
			switch (w[0]) {
			case "click":
				// A command with too few words throws IndexOutOfRangeException on w[1] or w[2],
				// which the catch below reports.
				Click (w[1], w.Length > 2 ? w[2] : null);
				break;
			case "shoot":
				Shoot (w[1]);
				break;
			case "wait":
				// The invariant culture makes a dot the decimal separator whatever the machine's
				// locale.
				Wait (float.Parse (w[1], CultureInfo.InvariantCulture));
				break;
			case "axis":
				Input.SetAxis (w[1], float.Parse (w[2], CultureInfo.InvariantCulture));
				break;
			case "show":
				foreach (TextMesh t in UnityEngine.Object.FindObjectsOfType<TextMesh> ())
					Console.WriteLine (t.gameObject.name + ": " + t.text);
				foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text> ())
					Console.WriteLine (t.gameObject.name + ": " + t.text);
				break;
			default:
				Console.WriteLine ("unknown command: " + w[0]);
				break;
			}
		} catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException) {
			Console.WriteLine ("cannot read: " + line.Trim ());
		}
	}

	public static void Wait (float seconds) {
		// The frame count is seconds divided by FrameTime, rounded. For example, 1 gives 60 frames
		// and 0.5 gives 30. A value as small as 0.005 gives 0.3, which rounds to no frames at all,
		// and a negative value also runs none.
		for (int i = 0; i < Math.Round (seconds / FrameTime); i++)
			PlayerLoop.Frame (FrameTime);
	}

	/// <summary>A menu button: calls the public method on the scene's component that has it.</summary>
	static void Click (string method, string arg) {
		// The first MonoBehaviour in FindObjectsOfType's order with a matching method is the only
		// one called. Reflection's GetMethod throws AmbiguousMatchException for an overloaded
		// name, and that exception is not caught.
		foreach (MonoBehaviour b in UnityEngine.Object.FindObjectsOfType<MonoBehaviour> ()) {
			MethodInfo m = b.GetType ().GetMethod (method, BindingFlags.Public | BindingFlags.Instance);
			// A one-word command needs a method with no parameters. With an argument, the method
			// needs exactly one, and the argument is passed as a string.
			if (m != null && m.GetParameters ().Length == (arg == null ? 0 : 1)) {
				try {
					m.Invoke (b, arg == null ? null : new object[] { arg });
				} catch (TargetInvocationException e) {
					// An exception thrown inside the called method is only logged, so the session
					// goes on.
					Debug.LogError (e.InnerException);
				}
				return;
			}
		}
		Console.WriteLine ("no button calls " + method);
	}

	/// <summary>Turns the head toward the object, pulls the trigger for one frame, then runs one second.</summary>
	static void Shoot (string name) {
		// Head exists only in scenes built by Rig, so in the menu this prints "no gun in this
		// scene".
		GameObject target = GameObject.Find (name), head = GameObject.Find ("Head");
		if (target == null || head == null) {
			Console.WriteLine (target == null ? "nothing named " + name : "no gun in this scene");
			return;
		}
		head.transform.LookAt (target.transform);
		// The game reads one of two inputs depending on GameOptions.gamepadEnabled: Fire1 with a
		// gamepad, the viewer's trigger otherwise.
		if (GameOptions.gamepadEnabled)
			Input.SetButtonDown ("Fire1", true);
		else
			GvrViewer.Instance.Triggered = true;
		PlayerLoop.Frame (FrameTime);
		// Both inputs are cleared after the single frame, so one command is exactly one trigger
		// pull.
		Input.SetButtonDown ("Fire1", false);
		GvrViewer.Instance.Triggered = false;
		// The second of frames gives the shot and what it sets off time to play out before the
		// next command.
		Wait (1);
	}

	/// <summary>
	/// The position is local. With a null parent, parent?.transform makes the object a root, and
	/// the position is in world space. The default argument is the zero vector.
	/// </summary>
	static GameObject Make (string name, GameObject parent, Vector3 position = new Vector3 ()) {
		GameObject go = new GameObject (name);
		go.transform.parent = parent?.transform;
		go.transform.localPosition = position;
		return go;
	}

	/// <summary>
	/// The Renderer lets scripts read GetComponent&lt;Renderer&gt;().material on any blank object.
	/// </summary>
	static GameObject Blank (string name, GameObject parent, Vector3 position = new Vector3 ()) {
		GameObject go = Make (name, parent, position);
		go.AddComponent<Renderer> ();
		return go;
	}

	/// <summary>Something the gun can hit: a blank box.</summary>
	static GameObject Target (string name, GameObject parent, Vector3 position) {
		// The Collider is what the raycast looks for, so only objects built by this method can be
		// hit.
		GameObject go = Blank (name, parent, position);
		go.AddComponent<Collider> ();
		return go;
	}

	static GameObject Label (string name, GameObject parent) {
		GameObject go = Blank (name, parent);
		go.AddComponent<TextMesh> ();
		return go;
	}

	/// <summary>A point around the player, at the player's height.</summary>
	static Vector3 At (float angle, float distance) {
		// The forward point (0, 0, distance) is turned about the vertical axis. For example, At(0,
		// 5) is (0, 0, 5), At(90, 5) is (5, 0, 0) and At(180, 5) is (0, 0, -5).
		return Quaternion.Euler (0, angle, 0) * new Vector3 (0, 0, distance);
	}

	static GameObject Prefab (string name) {
		// This finds a prefab only if Prefabs has already registered it under that name.
		return Resources.Load<GameObject> (name);
	}

	static void Prefabs () {
		// The indices matter below. Entries 0 to 4 are Bullet, BulletHole, LavaBullet, Warning and
		// Instruction, and only the gun models, from index 5 on, get an AudioSource.
		var prefabs = new[] { new GameObject ("Bullet"), new GameObject ("BulletHole"), new GameObject ("LavaBullet"), new GameObject ("Warning"),
			new GameObject ("Instruction"), Blank ("RifleModel", null), Blank ("PistolModel", null), Blank ("ShotgunModel", null), Blank ("SniperRifleModel", null) };
		prefabs[0].AddComponent<MoveBullet> ();
		prefabs[1].AddComponent<DestroyBulletHole> ();
		prefabs[2].AddComponent<Rigidbody> ();
		Blank ("InstructionText", prefabs[4]).AddComponent<Disappear> ();
		for (int i = 5; i < prefabs.Length; i++)
			prefabs[i].AddComponent<AudioSource> ();
		foreach (GameObject p in prefabs)
			Resources.Register (p);

		GameObject share = new GameObject ("ShareShield");
		// The same registered ShareShield object is handed to each result board's spawner below.
		Target ("SendButton", share, Vector3.zero).AddComponent<ShareSpawner> ().confirmTXT = Label ("SendConfirmTXT", share);
		Resources.Register (share);
		foreach (string board in new[] { ScoreCount.OBJ_BOARD_RESULT_M1, ScoreCount.OBJ_BOARD_RESULT_M2, ScoreCount.OBJ_BOARD_RESULT_M2_NOOB }) {
			GameObject b = new GameObject (board);
			CongratulationsSpawner spawner = Target ("ShareButton", b, Vector3.zero).AddComponent<CongratulationsSpawner> ();
			spawner.share = share;
			spawner.confirmTXT = Label ("ConfirmTXT", b);
			// The labels follow the board. M1 gets bullets and time, M2 gets bullets, time and
			// shields, and M2_NOOB gets shields only.
			if (board != ScoreCount.OBJ_BOARD_RESULT_M2_NOOB) {
				Label ("BoardBulletsTXT", b);
				Label ("BoardTimeTXT", b);
			}
			if (board != ScoreCount.OBJ_BOARD_RESULT_M1)
				Label ("BoardShieldsTXT", b);
			Resources.Register (b);
		}
	}

	/// <summary>The menu: language, setup, game mode and level, and its scenery.</summary>
	static void Menu () {
		GameOptions options = Make ("GameOptions", null).AddComponent<GameOptions> ();
		GameObject canvas = Make ("Canvas", null);
		canvas.AddComponent<Canvas> ();
		GameObject setupMenu = Make ("SetupMenu", canvas), choice = Make ("ChoicePanel", canvas);
		// The setup menu, the game mode menu and the game mode panel start inactive, and the
		// scripts given references to them decide when they show.
		setupMenu.SetActive (false);
		foreach (string button in new[] { "ButtonVR", "ButtonNoVR", "ButtonGamepad", "ButtonStandard" })
			Make (button, setupMenu).AddComponent<Button> ();
		Setup setup = Make ("SetupOpener", canvas).AddComponent<Setup> ();
		setup.setupMenu = setupMenu;
		setup.choice = choice;
		options.gameModeMenu = Make ("GameModeMenu", canvas);
		options.gameModeMenu.SetActive (false);
		GameObject arcade = Make ("ArcadeLabel", options.gameModeMenu);
		arcade.AddComponent<Text> ();
		arcade.AddComponent<LocalizedText> ().key = "arcade";
		options.gameMode = Make ("GameMode", canvas);
		options.gameMode.SetActive (false);
		Make ("ChooseControlPanel", canvas).AddComponent<GameMenu> ();

		GameObject camera = Make ("MenuCamera", null);
		// Only the menu camera is tagged here, so in this scene it is the one Camera.main finds.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera> ();
		camera.AddComponent<GameMenuCamera> ();
		Make ("MenuGuns", null).AddComponent<MenuRandomGunColors> ().guns = new[] { Blank ("MenuRifle", null), Blank ("MenuPistol", null) };
		Make ("MenuShield", null).AddComponent<RotatingShield> ().rotationSpeed = 30;
		ProductPlacement ads = Blank ("Billboard", null).AddComponent<ProductPlacement> ();
		ads.images = new[] { new Texture2D (512, 256) { name = "Ad1" }, new Texture2D (512, 256) { name = "Ad2" } };
		ads.fadeColor = new Color (0, 0, 0);
		ads.fadeSpeed = 2;
		ads.time = 5;
		Make ("SceneChanger", null).AddComponent<ChangeScene> ();
		// ChallengeLabel carries a TextMesh, not a Text, and it is the one with textMesh set.
		// ArcadeLabel has a Text and leaves the flag alone.
		LocalizedText challenge = Label ("ChallengeLabel", null).AddComponent<LocalizedText> ();
		challenge.key = "challenge";
		challenge.textMesh = true;
	}

	/// <summary>What the range and practice share: the player with head and gun, texts, sounds, the clock's start button.</summary>
	static void Rig () {
		GameObject player = Make ("Player", null);
		player.tag = "Player";
		player.AddComponent<Walker> ();
		GameObject head = Make ("Head", player);
		// Tagging the head MainCamera makes it Camera.main in the range and in practice. Shoot
		// also finds it by the name Head.
		head.tag = "MainCamera";
		head.AddComponent<Camera> ();
		head.AddComponent<GvrHead> ();
		GameObject gun = Make ("Gun", head);
		// The gun fires along its right, so it is turned for that to be where the head looks.
		gun.transform.localRotation = Quaternion.Euler (0, -90, 0);
		gun.AddComponent<AudioSource> ();
		Shoot shoot = gun.AddComponent<Shoot> ();
		shoot.bullet = Prefab ("Bullet");
		shoot.bulletHole = Prefab ("BulletHole");
		Make ("Hand", Make ("GunAndHand", head)).AddComponent<AudioSource> ();
		Label ("CooldownTXT", head);
		Blank ("CooldownPlane", head);
		Blank ("CooldownSphere", head);

		GameObject board = Make ("Scoreboard", null, new Vector3 (0, 4, 10));
		foreach (string text in new[] { "ScoreTXT", "TimeTXT", "ScoreBulletsTXT", "ScoreBulletsRecordTXT", "TimeRecordTXT" })
			Label (text, board);
		GameObject audio = Make ("Audio", null);
		foreach (string sound in new[] { "SoundCLICK", Const.AUDIO_TAKEWEAPON1, Const.AUDIO_WELCOME, Const.AUDIO_UNLOCKGUN })
			Make (sound, audio).AddComponent<AudioSource> ();
		foreach (string gunCase in Const.GUN_CASES) {
			// Empty entries in GUN_CASES are skipped, so no source is named just "audio".
			if (gunCase != "")
				Make ("audio" + gunCase, audio).AddComponent<AudioSource> ();
		}
		for (int i = 1; i <= 8; i++)
			Make ("MissedShotAudio" + i, audio).AddComponent<AudioSource> ();
		Make ("ScoreCount", null).AddComponent<ScoreCount> ();
		// The start button sits 5 units straight ahead, at (0, 0, 5).
		Target ("StartButton", Make ("StartStand", null, At (0, 5)), Vector3.zero).AddComponent<ButtonPress> ();
		Make (ScoreCount.OBJ_RESULT_SPAWNER_POINT, null, new Vector3 (0, 3, 6));
		// The ground is a 100 by 100 slab. With Floor unscaled, the raycast's box spans y from -2
		// to -1.
		Target ("Ground", Make ("Floor", null), new Vector3 (0, -1.5f, 0)).transform.localScale = new Vector3 (100, 1, 100);
	}

	static void Gun (GameObject rack, string name, GameObject model, int id, float angle) {
		// Guns stand 5 units out, while the cases made by Case stand 4 out at the same angle. From
		// the origin, a ray toward a gun meets the lid first while that lid is active.
		SwitchGun gun = Target (name, rack, At (angle, 5)).AddComponent<SwitchGun> ();
		gun.weapon = model;
		gun.weaponID = id;
	}

	/// <summary>The range (Strzelnica and Hard): shields, gun cases, swatches and the rest.</summary>
	static void Range () {
		Rig ();
		GameObject rack = Make ("GunRack", null);
		// Its AudioSource is also the first kill sound, which has the same name.
		GameObject shields = Make ("Shields", null);
		shields.AddComponent<CountShields> ();
		shields.AddComponent<AudioSource> ();
		// Together with the one on Shields, these make six sources, named Shields and Shields2 to
		// Shields6.
		for (int i = 2; i <= 6; i++)
			Make ("Shields" + i, null).AddComponent<AudioSource> ();
		for (int i = 1; i <= 3; i++) {
			// The shields stand 8 units out at angles of -20, -35 and -50 degrees for i = 1, 2 and
			// 3.
			GameObject shield = Make ("Shield" + i, shields, At (-5 - 15 * i, 8));
			shield.AddComponent<Animation> ();
			RaiseUp raise = shield.AddComponent<RaiseUp> ();
			raise.indicator = Blank ("Indicator" + i, shield, new Vector3 (0, -1, 0));
			raise.ring = Blank ("Ring" + i, shield);
			raise.numberOfObjects = 1;
			GameObject objectives = Make ("Objectives", Make ("Shield", Make ("Cube", shield)));
			// Each hittable target is nested four levels down, so it is handed its top shield
			// directly.
			Target ("Target" + i, objectives, Vector3.zero).AddComponent<ShieldCenter> ().parentShield = shield;
		}
		// The rifle and pistol cases start open to shots, while the shotgun and sniper cases start
		// locked, at angles of 20, 35, 50 and 65 degrees.
		Case (rack, Const.GUN_CASE_RIFLE, "Rifle", "RifleModel", Const.GUN_RIFLE, 20, false);
		Case (rack, Const.GUN_CASE_PISTOL, "Pistol", "PistolModel", Const.GUN_PISTOL, 35, false);
		Case (rack, Const.GUN_CASE_SHOTGUN, "Shotgun", "ShotgunModel", Const.GUN_SHOTGUN, 50, true);
		Case (rack, Const.GUN_CASE_SNIPER_RIFLE, "SniperRifle", "SniperRifleModel", Const.GUN_SNIPERRIFLE, 65, true);
		GameObject swatches = Make ("Swatches", null);
		// The swatch's own material colour is set after the component is added. ChangeColor reads
		// it back when the swatch is shot.
		Target ("ColorRed", swatches, At (80, 5)).AddComponent<ChangeWeaponColor> ().GetComponent<Renderer> ().material.color = new Color (1, 0, 0);
		Target ("ColorBlue", swatches, At (95, 5)).AddComponent<ChangeWeaponColor> ().GetComponent<Renderer> ().material.color = new Color (0, 0, 1);
		Target ("MenuButton", Make ("MenuSign", null), At (180, 5)).AddComponent<MenuButton> ();
		LoadCustomTexture custom = Target ("CustomTextureButton", Make ("PosterStand", null), At (120, 5)).AddComponent<LoadCustomTexture> ();
		// In this stub the Renderer keeps the material it first creates, so the script holds the
		// very material the Poster shows.
		custom.material = Blank ("Poster", null, At (120, 7)).GetComponent<Renderer> ().material;
		custom.debugImage = new Texture2D (64, 64) { name = "DebugImage" };
		custom.warning = Prefab ("Warning");
		GameObject bottle = Target ("Bottle", Make ("BottleStand", null), At (140, 5));
		bottle.AddComponent<DestroyOnShot> ().obj = bottle;
		Make ("InstructionSpawner", null, new Vector3 (0, 2, 4)).AddComponent<InstructionSpawner> ().Instruction = Prefab ("Instruction");
		GameObject lava = Make ("LavaCube", null, At (-120, 20));
		lava.AddComponent<AudioSource> ();
		KostkaLawy cube = lava.AddComponent<KostkaLawy> ();
		cube.oko = Blank ("LavaEye", lava);
		cube.tarcza = Blank ("LavaShield", lava);
		cube.pocisk = Prefab ("LavaBullet");
		cube.hitTarczy = new AudioClip { name = "LavaShot" };
		cube.dzwiek = new AudioClip { name = "LavaIdle" };
	}

	/// <summary>A gun case: its lid stands in front of the gun on the rack behind it.</summary>
	static void Case (GameObject rack, string name, string gun, string model, int id, float angle, bool locked) {
		GameObject box = Make (name, null, At (angle, 4));
		box.AddComponent<AudioSource> ();
		CaseOpener opener = box.AddComponent<CaseOpener> ();
		opener.caseID = id;
		opener.locked = locked;
		opener.cover = Target (name + "Lid", box, Vector3.zero);
		// The gun gets the same id as its case's caseID.
		Gun (rack, gun, Prefab (model), id, angle);
	}

	/// <summary>Practice (Trening): a target that jumps after each hit, and the pistol to shoot it with.</summary>
	static void Practice () {
		Rig ();
		// Practice has only the pistol, at the same 35 degrees as on the range.
		Gun (Make ("GunRack", null), "Pistol", Prefab ("PistolModel"), Const.GUN_PISTOL, 35);
		// The practice target starts at At(90, 6), which is (6, 0, 0).
		ShieldCenter target = Target ("PracticeTarget", Make ("PracticeStand", null, At (90, 6)), Vector3.zero).AddComponent<ShieldCenter> ();
		target.practice = true;
		target.start = true;
		target.yRandom = 1;
		target.zRandom = 1;
	}
}
