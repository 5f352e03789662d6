/*
 * Plays each job of the game end to end, through the host's click, shoot, wait and axis commands,
 * and then reads the resulting scene objects, static game fields, PlayerPrefs and captured console
 * text. Every test calls Host.Start itself and builds on the fresh launch that the GameTest
 * constructor prepares. Relaunch gives the test a second launch with the same prefs file. Pull and
 * direct PlayerLoop.Frame calls step single frames where a command would run too long. Timed
 * checks add up the waits before them, so changing any game delay or duration shifts these
 * expectations.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each of the game's jobs, played through the host.</summary>
public class JobTests : GameTest {
	/// <summary>
	/// Assert.Equal compares colours exactly, so these values are built from the same 50/255
	/// fractions that the assertions expect on indicators and rings.
	/// </summary>
	static readonly Color grey = new Color (50f / 255, 50f / 255, 50f / 255), red = new Color (1, 50f / 255, 50f / 255), green = new Color (50f / 255, 1, 50f / 255);

	[Theory]
	[InlineData ("pl-PL", "pl", "Zręcznościowy", "Wyzwanie czasowe")]
	[InlineData ("hi-IN", "hi", "आर्केड", "समय चुनौती")]
	[InlineData ("ja-JP", "en", "Arcade", "Time challenge")]
	public void MenuStartsInTheSystemLanguageAndOpensSetupOnTheFirstLaunchOnly (string culture, string code, string arcade, string challenge) {
		CultureInfo before = CultureInfo.CurrentCulture;
		// The culture is set only around Host.Start, and the finally block restores it so that a
		// failing start cannot leave the culture changed for later tests. The stub's
		// SystemLanguage has no Japanese member, so for ja-JP systemLanguage gives Unknown, and
		// English is what the test expects.
		CultureInfo.CurrentCulture = new CultureInfo (culture);
		GvrViewer.Create ();
		// VR is switched on beforehand so that the assertion below shows the first launch turning
		// it off.
		GvrViewer.Instance.VRModeEnabled = true;
		try {
			Host.Start ();
		} finally {
			CultureInfo.CurrentCulture = before;
		}
		Assert.False (GvrViewer.Instance.VRModeEnabled);
		Assert.Equal (code, LocalizationManager.ACTIVE_LANG);
		Assert.True (LocalizationManager.getInstance ().GetIsReady ());
		Assert.Equal (arcade, Get<Text> ("ArcadeLabel").text);
		Assert.Equal (challenge, Text ("ChallengeLabel"));
		Assert.NotNull (Find ("SetupMenu"));
		Assert.NotNull (Find ("GameModeMenu"));
		Assert.Null (Find ("ChooseControlPanel"));
		// Relaunch puts the statics back but keeps this test's PlayerPrefs file. The setup menu
		// therefore stays away only if the first launch recorded itself in prefs.
		Relaunch ();
		Assert.Null (Find ("SetupMenu"));
	}

	[Fact]
	public void SetupChoosesVrAndGamepadAndLeavesOnlyTheOtherButtonPressable () {
		Host.Start ();
		// With nothing chosen yet, no-VR is the selected option: the chosen option's button is the
		// one that can't be pressed.
		Assert.True (Get<Button> ("ButtonVR").interactable);
		Assert.False (Get<Button> ("ButtonNoVR").interactable);
		Run ("click OpenWithVREnabled", "click OpenWithGamepadEnabled");
		Assert.False (Get<Button> ("ButtonVR").interactable);
		Assert.True (Get<Button> ("ButtonNoVR").interactable);
		Assert.False (Get<Button> ("ButtonGamepad").interactable);
		Assert.True (Get<Button> ("ButtonStandard").interactable);
		Run ("click OpenSetup");
		Assert.Null (Find ("SetupMenu"));
		Assert.NotNull (Find ("ChoicePanel"));
		ToRange ();
		Assert.True (GvrViewer.Instance.VRModeEnabled);
	}

	[Fact]
	public void GameModeButtonsSetTheModeClockAndPanels () {
		Host.Start ();
		// The weapon and score time are set to non-zero values first, so that the zeros asserted
		// after the click show that the mode button resets them.
		Shoot.weaponID = 4;
		ScoreCount.scoreTime = 9;
		Run ("click OpenChallengeMode");
		Assert.Equal (GameOptions.GAME_MODE_TIME_CHALLENGE, GameOptions.gameModeID);
		Assert.Equal (15, ButtonPress.timeCounter);
		Assert.Equal (0, ScoreCount.scoreTime);
		Assert.Equal (0, Shoot.weaponID);
		Assert.NotNull (Find ("GameMode"));
		Assert.Null (Find ("GameModeMenu"));
		Run ("click GoBack");
		Assert.NotNull (Find ("GameModeMenu"));
		Assert.Null (Find ("GameMode"));
		// The flag is cleared just before each click, so the true read afterwards can only come
		// from that button.
		GameOptions.gameRandomEnabled = false;
		Run ("click OpenArcadeMode");
		Assert.Equal (GameOptions.GAME_MODE_SHOOT_ALL, GameOptions.gameModeID);
		Assert.Equal (0, ButtonPress.timeCounter);
		Assert.True (GameOptions.gameRandomEnabled);
		Run ("click GoBack");
		GameOptions.gameRandomEnabled = false;
		Run ("click OpenWithRandom");
		Assert.True (GameOptions.gameRandomEnabled);
		Assert.NotNull (Find ("GameMode"));
	}

	[Fact]
	public void LevelButtonsLoadTheirScenesAndTheMenuSignGoesBack () {
		Host.Start ();
		Run ("click OpenChallengeMode", "click EasyMode");
		// The level is not loaded at the click itself: the active scene stays the menu's until the
		// 0.6-second wait has run.
		Assert.Equal ("GameOptions", Scene ());
		Run ("wait 0.6");
		Assert.Equal (("Strzelnica", 1, 2), (Scene (), GameOptions.gameLevel, GameOptions.gameModeID));
		Run ("shoot MenuButton");
		Assert.Equal ("GameOptions", Scene ());
		Run ("click HardMode", "wait 0.6");
		Assert.Equal (("Hard", 2, 60f), (Scene (), GameOptions.gameLevel, ButtonPress.timeCounter));
		Run ("shoot MenuButton", "click Terrorist", "wait 0.6");
		Assert.Equal (("Strzelnica", 3, 3), (Scene (), GameOptions.gameLevel, GameOptions.gameModeID));
		// Application.OpenURL in the stub only prints its argument, and GameTest captures the
		// console, so the printed line is the evidence that the link was opened.
		Run ("shoot MenuButton", "click OpenURL https://example.org", "click Change Hard", "wait 0.6");
		Assert.Contains ("OpenURL https://example.org", output.ToString ());
		Assert.Equal ("Hard", Scene ());
		Run ("shoot MenuButton", "click Practice", "wait 0.6");
		Assert.Equal (("Trening", 4, 4), (Scene (), GameOptions.gameLevel, GameOptions.gameModeID));
	}

	/// <summary>
	/// The result is the angle of the vector (x, y) in degrees. Called with (forward.x, forward.z),
	/// it gives the yaw from +z toward +x; for example, forward (1, 0, 1) gives atan2(1, 1) = 45.
	/// Called with (right.y, right.x), it gives how far the right axis is tilted up.
	/// </summary>
	static double Degrees (double y, double x) {
		return Math.Atan2 (y, x) * 180 / Math.PI;
	}

	[Fact]
	public void MenuSceneryMovesAndTheInstructionFadesAway () {
		Host.Start ();
		Vector3 look = Find ("MenuCamera").transform.forward;
		double yaw = Degrees (look.x, look.z);
		Assert.InRange (yaw, 0, 89.2);
		Color rifle = Get<Renderer> ("MenuRifle").material.color;
		Assert.NotEqual (new Color (1, 1, 1), rifle);
		Assert.NotEqual (rifle, Get<Renderer> ("MenuPistol").material.color);
		Material ad = Get<Renderer> ("Billboard").material;
		Assert.Equal ("Ad1", ad.mainTexture.name);
		Run ("wait 1");
		look = Find ("MenuCamera").transform.forward;
		// The last argument makes xUnit compare to two decimal places, so the yaw must have grown
		// by 2.1 degrees in one second.
		Assert.Equal (yaw + 2.1, Degrees (look.x, look.z), 2);
		Vector3 shieldRight = Find ("MenuShield").transform.right;
		// 30 × 61 / 60 is 30.5 degrees of tilt after the first second.
		Assert.Equal (30.0 * 61 / 60, Degrees (shieldRight.y, shieldRight.x), 2);
		Run ("wait 4.3");
		// The waits add up to 5.3 seconds at this check, 5.8 seconds when Ad2 must show, and 11.8
		// seconds when Ad1 is back. The red channel strictly between its ends shows that the board
		// is fading at 5.3 seconds.
		Assert.InRange (ad.color.r, 0.01, 0.99);
		Run ("wait 0.5");
		Assert.Equal ("Ad2", ad.mainTexture.name);
		Run ("wait 6");
		Assert.Equal ("Ad1", ad.mainTexture.name);

		ToRange ();
		Assert.NotNull (Find ("Instruction(Clone)"));
		Run ("wait 6.5");
		// At 6.5 seconds into the range, the text's alpha must be partway faded. By 8.5 seconds
		// the clone itself is destroyed.
		Assert.InRange (Get<Renderer> ("InstructionText").material.color.a, 0.1, 0.9);
		Run ("wait 2");
		Assert.Null (Find ("Instruction(Clone)"));
	}

	[Fact]
	public void FiringCountsShotsWhileTheClockRunsAndRemarksOnMisses () {
		Host.Start ();
		ToRange ();
		Run ("shoot CasePistol", "shoot Pistol", "shoot Ground");
		// Shots before the start button count nothing; they only play the click sound and leave
		// one bullet hole.
		Assert.Equal (0, ScoreCount.scoreBullets);
		Assert.True (Playing ("SoundCLICK"));
		Assert.Single (UnityEngine.Object.FindObjectsOfType<DestroyBulletHole> ());
		Run ("shoot StartButton");
		for (int i = 0; i < 4; i++)
			Run ("shoot Ground");
		Assert.Equal ("4", Text ("ScoreBulletsTXT"));
		Assert.True (ChangeWeaponColor.currentWeapon.GetComponent<AudioSource> ().isPlaying);
		Assert.Empty (Array.FindAll (UnityEngine.Object.FindObjectsOfType<AudioSource> (), a => a.isPlaying && a.gameObject.name.StartsWith ("MissedShot")));
		// A gaze pull fires on a single frame. The extra frame afterwards lets the cooldown text
		// show a value that has just begun to run.
		Pull ();
		PlayerLoop.Frame (Host.FrameTime);
		Assert.InRange (float.Parse (Text ("CooldownTXT")), 0.01, 0.2);
		Run ("wait 1");
		Assert.Equal ("0", Text ("CooldownTXT"));
		// No miss remark plays after the four host shots, but one is playing after the gaze pull
		// and the one-second wait.
		Assert.Single (Array.FindAll (UnityEngine.Object.FindObjectsOfType<AudioSource> (), a => a.isPlaying && a.gameObject.name.StartsWith ("MissedShot")));
		// A collider at the scene root, with no parent.
		GameObject crate = new GameObject ("Crate");
		// The public GameObject constructor puts the crate straight into the running scene, so the
		// shoot command can find it without any host setup.
		crate.AddComponent<Collider> ();
		crate.transform.position = new Vector3 (0, 3, 0);
		Run ("shoot Crate");
		// 4 host shots + 1 pull + 1 shot at the crate = 6.
		Assert.Equal ("6", Text ("ScoreBulletsTXT"));
		// The gun taken before the range loads again fires before any switch.
		Run ("shoot MenuButton", "click EasyMode", "wait 0.6", "shoot StartButton", "shoot Ground");
		// After the range reloads, one shot reads 1: the start button zeroed the count, and the
		// pistol taken earlier still fires.
		Assert.Equal ("1", Text ("ScoreBulletsTXT"));
	}

	[Fact]
	public void ShotCasesOpenAndReopenWhileLockedOnesStayShut () {
		Host.Start ();
		ToRange ();
		Run ("shoot CaseShotGun", "shoot Shotgun");
		Assert.NotNull (Find ("CaseShotGunLid"));
		Assert.Equal (0, Shoot.weaponID);
		Run ("shoot CaseRifle");
		// The rifle's lid is gone after one shot, the case plays its sound, and the open state is
		// stored in prefs under the case key plus the gun's id.
		Assert.Null (Find ("CaseRifleLid"));
		Assert.True (Playing ("CaseRifle"));
		Assert.Equal (1, PlayerPrefs.GetInt (Const.PREFS_CASE_OPENED + Const.GUN_RIFLE));
		Run ("shoot Rifle");
		Assert.Equal (Const.GUN_RIFLE, Shoot.weaponID);
		Run ("shoot MenuButton", "click EasyMode", "wait 0.6");
		// On the reload the rifle case stays open from prefs but does not play its sound again,
		// while the pistol case, not shot this time, keeps its lid.
		Assert.Null (Find ("CaseRifleLid"));
		Assert.False (Playing ("CaseRifle"));
		Assert.NotNull (Find ("CasePistolLid"));
	}

	[Fact]
	public void TakingAGunPutsItsModelInTheHandWithItsSounds () {
		Host.Start ();
		ToRange ();
		Get<AudioSource> ("WelcomeAudio").Play ();
		Run ("shoot CaseRifle", "shoot Rifle");
		Assert.True (Playing ("BulletSpawn"));
		Assert.True (Playing ("audioCaseRifle"));
		Assert.False (Playing ("WelcomeAudio"));
		Assert.Equal (Const.GUN_RIFLE, Shoot.weaponID);
		Run ("shoot CasePistol", "shoot Pistol");
		Assert.False (Playing ("audioCaseRifle"));
		Assert.True (Playing ("audioCasePistol"));
		Transform hand = Find ("GunAndHand").transform;
		// Exactly one child in the hand shows that the rifle model was removed when the pistol was
		// taken.
		Assert.Equal (1, hand.childCount);
		Assert.Equal ("PistolModel(Clone)", hand.GetChild (0).gameObject.name);
		Assert.Same (hand.GetChild (0).gameObject, ChangeWeaponColor.currentWeapon);
	}

	[Fact]
	public void ASwatchPaintsTheGunInHand () {
		Host.Start ();
		ToRange ();
		Run ("shoot CaseRifle", "shoot Rifle", "shoot ColorBlue");
		Assert.Equal (new Color (0, 0, 1), ChangeWeaponColor.currentWeapon.GetComponent<Renderer> ().material.color);
	}

	[Fact]
	public void TheStartButtonResetsScoresAndShieldsAndStartsTheClock () {
		Host.Start ();
		ToRange ();
		// Scores and the spawner flag are set to stale values first, so that the assertions below
		// show the start button clearing them.
		ScoreCount.scoreShields = 2;
		ScoreCount.scoreBullets = 5;
		ScoreCount.resultSpawnerCreated = true;
		Run ("shoot StartButton");
		Assert.True (ButtonPress.timeIsRunning);
		Assert.False (ScoreCount.gameOver);
		Assert.False (ScoreCount.timesUp);
		Assert.False (ScoreCount.resultSpawnerCreated);
		Assert.Equal ("00/03", Text ("TimeTXT"));
		Assert.Equal ("0", Text ("ScoreBulletsTXT"));
		Assert.All (UnityEngine.Object.FindObjectsOfType<RaiseUp> (), s => Assert.True (s.isActive));
		// The challenge clock begins at 15, so about 14 here means it is already counting down
		// once the start shot has played out.
		Assert.InRange (ButtonPress.timeCounter, 13.9, 14.1);
	}

	[Fact]
	public void ShieldsRiseFallAndDieAndTheLastOneEndsTheRound () {
		Host.Start ();
		Run ("click OpenArcadeMode");
		// The flag is cleared after the arcade click, because that click sets it back to true.
		GameOptions.gameRandomEnabled = false;
		Run ("click EasyMode", "wait 0.6", "shoot CasePistol", "shoot Pistol", "shoot StartButton");
		RaiseUp shield = Get<RaiseUp> ("Shield1");
		Assert.True (shield.isRaised);
		Assert.True (Get<Animation> ("Shield1").IsPlaying ("Cube|raiseUp"));
		Assert.Equal (red, Get<Renderer> ("Indicator1").material.color);
		// 3.5 seconds after the start the shield is falling, so a hit on Target1 scores no shield.
		Run ("wait 3.5");
		Assert.False (shield.canHit);
		Assert.True (Get<Animation> ("Shield1").IsPlaying ("Cube|fallDown"));
		Assert.Equal (grey, Get<Renderer> ("Indicator1").material.color);
		Run ("shoot Target1");
		Assert.Equal (0, ScoreCount.scoreShields);
		// 9 seconds after the start the shield is up again, and the hit counts as the first of
		// three.
		Run ("wait 5.5", "shoot Target1");
		Assert.Equal ("01/03", Text ("ScoreTXT"));
		Assert.Equal (green, Get<Renderer> ("Indicator1").material.color);
		Assert.Equal (green, Get<Renderer> ("Ring1").material.color);
		Assert.Contains (UnityEngine.Object.FindObjectsOfType<AudioSource> (), a => a.isPlaying && a.gameObject.name.StartsWith ("Shields"));
		Assert.False (ScoreCount.gameOver);
		Run ("shoot Target2", "shoot Target3");
		Assert.True (ScoreCount.gameOver);
		// A new round counts each shield's pieces from none.
		shield.numberOfObjects = 2;
		Run ("shoot StartButton", "shoot Target1", "shoot StartButton", "shoot Target1");
		Assert.Equal (0, ScoreCount.scoreShields);
	}

	[Fact]
	public void TheChallengeClockCountsDownAndEndsTheRoundAsTimesUp () {
		Host.Start ();
		StartRound ();
		// From about 14, a 10-second wait leaves about 4; 4.5 more seconds pass zero, and the
		// clock is held at 0 rather than going negative.
		Assert.InRange (ButtonPress.timeCounter, 13.9, 14.1);
		Run ("wait 10");
		Assert.InRange (ButtonPress.timeCounter, 3.9, 4.1);
		Assert.Equal (ScoreCount.timeSTR (ButtonPress.timeCounter), Text ("ScoreTXT"));
		Assert.False (ScoreCount.gameOver);
		Run ("wait 4.5");
		Assert.True (ScoreCount.timesUp);
		Assert.True (ScoreCount.gameOver);
		Assert.Equal (0, ButtonPress.timeCounter);
		Assert.NotNull (Find ("CongratulationsForNoobMode2(Clone)"));
	}

	[Fact]
	public void AShootAllRoundKeepsAndShowsItsRecordsPerSceneAndUnlocksTheSniperRifle () {
		Host.Start ();
		StartRound ("OpenArcadeMode");
		// In the shoot-all mode the clock starts from 0 and counts up, so about one second has
		// passed.
		Assert.InRange (ButtonPress.timeCounter, 0.9, 1.1);
		Run ("shoot Target1", "shoot Target2", "shoot Target3");
		Assert.True (ScoreCount.gameOver);
		Assert.All (UnityEngine.Object.FindObjectsOfType<RaiseUp> (), s => Assert.False (s.isActive));
		// The record is kept under a key that includes the scene. The hard range therefore shows
		// no record, and the easy range shows 3 again.
		Assert.Equal (3, PlayerPrefs.GetInt ("SCORE_BULLETS_RECORD_Strzelnica_R_STANDARD_M_1_L_1"));
		Assert.Equal ("3", Text ("ScoreBulletsRecordTXT"));
		Assert.Equal (ScoreCount.timeSTR (ScoreCount.scoreTime), Text ("TimeRecordTXT"));
		Assert.NotNull (Find ("CongratulationsShieldMode1(Clone)"));
		Assert.Equal ("3", Text ("BoardBulletsTXT"));
		Assert.False (Get<CaseOpener> (Const.GUN_CASE_SNIPER_RIFLE).locked);
		Run ("shoot MenuButton", "click OpenArcadeMode", "click HardMode", "wait 0.6");
		Assert.Null (Text ("ScoreBulletsRecordTXT"));
		Run ("shoot MenuButton", "click EasyMode", "wait 0.6");
		Assert.Equal ("3", Text ("ScoreBulletsRecordTXT"));
	}

	[Fact]
	public void TheResultBoardOpensTheShareBoardAfterTwoSecondsAndSharesTheLink () {
		Host.Start ();
		StartRound ();
		Run ("shoot Target1", "shoot Target2", "shoot Target3");
		Assert.Equal ("3", Text ("BoardShieldsTXT"));
		Assert.Equal ("3", Text ("BoardBulletsTXT"));
		// The board shows the time used: the 15-second clock minus the time that was left.
		Assert.Equal (ScoreCount.timeSTR (15 - ScoreCount.scoreTime), Text ("BoardTimeTXT"));
		Assert.False (Get<Renderer> ("ConfirmTXT").enabled);
		Run ("shoot ShareButton");
		// A share shot made too early opens nothing; only after the extra 0.5 seconds does the
		// confirm text turn on.
		Assert.Null (Find ("ShareShield(Clone)"));
		Run ("wait 0.5");
		Assert.True (Get<Renderer> ("ConfirmTXT").enabled);
		Run ("shoot ShareButton");
		Assert.Null (Find ("CongratulationsShieldMode2(Clone)"));
		Run ("wait 0.2", "shoot SendButton");
		// The shared text reaches the captured console together with the game's share link.
		Assert.Contains ("android.intent.extra.TEXT: I'm shooting targets in VR! Can you beat my score? " + GameOptions.getShareLink (), output.ToString ());
	}

	[Fact]
	public void ThePracticeTargetJumpsFasterAfterEachHitAndTheClockEndsPractice () {
		Host.Start ();
		Run ("click Practice", "wait 0.6", "shoot Pistol", "shoot StartButton");
		ShieldCenter target = Get<ShieldCenter> ("PracticeTarget");
		Vector3 before = target.transform.position;
		float interval = target.time;
		Run ("shoot PracticeTarget");
		Assert.NotEqual (before, target.transform.position);
		// Each hit shortens the jump interval by 0.1 seconds and resets the clock to about one
		// second less than the old interval.
		Assert.Equal (interval - 0.1f, target.time, 3);
		Assert.InRange (ButtonPress.timeCounter, interval - 1.1, interval - 0.9);
		Assert.False (ScoreCount.gameOver);
		Run ("wait 6");
		Assert.True (ScoreCount.gameOver);
		Assert.False (ButtonPress.timeIsRunning);
	}

	[Fact]
	public void APickedImageIsLoadedDownscaledAndAWideOneWarns () {
		string png = Path.Combine (Path.GetTempPath (), Guid.NewGuid () + ".png");
		// Only these 24 header bytes are written to the temporary file; no image data follows
		// them.
		byte[] header = new byte[24];
		new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R', 0, 0, 0x07, 0xD0, 0, 0, 0x03, 0xE8 }.CopyTo (header, 0);
		File.WriteAllBytes (png, header);
		Host.Start ();
		ToRange ();
		// GALLERY_IMAGE is still unset here, so the debug image loads and no warning appears.
		// Dispose clears the variable again after the test.
		Run ("shoot CustomTextureButton");
		Material poster = Get<Renderer> ("Poster").material;
		Assert.Equal ("DebugImage", poster.mainTexture.name);
		Assert.Null (Find ("Warning(Clone)"));
		Environment.SetEnvironmentVariable ("GALLERY_IMAGE", png);
		Run ("shoot CustomTextureButton");
		Assert.Equal ((1024, 512), (poster.mainTexture.width, poster.mainTexture.height));
		Assert.NotNull (Find ("Warning(Clone)"));
	}

	[Fact]
	public void ShootingTheBottleRemovesIt () {
		Host.Start ();
		ToRange ();
		Run ("shoot Bottle");
		Assert.Null (Find ("Bottle"));
	}

	[Fact]
	public void TheLavaCubeWandersOutOfRangeAndShootsThePlayerInRange () {
		Host.Start ();
		ToRange ();
		AudioSource sound = Get<AudioSource> ("LavaCube");
		Transform eye = Find ("LavaEye").transform, player = Find ("Player").transform;
		Vector3 start = eye.position;
		Run ("wait 1");
		Assert.Equal ("LavaIdle", sound.lastOneShot.name);
		Assert.NotEqual (start, eye.position);
		Assert.Null (Find ("LavaBullet(Clone)"));
		// The player is moved 10 units along z from the cube, within the cube's shooting range.
		player.position = Find ("LavaCube").transform.position + new Vector3 (0, 0, 10);
		Run ("wait 3");
		Assert.Equal ("LavaShot", sound.lastOneShot.name);
		GameObject bullet = Find ("LavaBullet(Clone)");
		Vector3 toPlayer = (player.position - bullet.transform.position).normalized;
		// A dot product of unit vectors above 0.99 means that the angle between them is under
		// about 8.1 degrees.
		Assert.True (Vector3.Dot (bullet.GetComponent<Rigidbody> ().velocity.normalized, toPlayer) > 0.99f);
		Assert.True (Vector3.Dot (-eye.right, (player.position - eye.position).normalized) > 0.99f);
	}

	[Fact]
	public void TheStickMovesThePlayerForwardLevelWithTheGround () {
		Host.Start ();
		ToRange ();
		// The head is pitched 30 degrees, so its forward vector points partly downward.
		Find ("Head").transform.Rotate (30, 0, 0);
		Run ("axis Vertical 1", "wait 1");
		Vector3 position = Find ("Player").transform.position;
		Assert.Equal (0, position.y, 3);
		// One second of full stick gives z = 2 × cos 30° ≈ 1.73, and y stays 0: only the level
		// part of the pitched forward vector moves the player. Dispose sets the axis back to 0.
		Assert.Equal (2 * Math.Cos (Math.PI / 6), position.z, 1);
	}
}
