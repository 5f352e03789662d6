/*
 * Checks the game's scoring, unlocking, shooting, control and audio rules by starting the host,
 * moving into the range and driving it with scripted steps such as "shoot X", "click X" and "wait
 * N". Each test then reads the results from ScoreCount's static fields, from PlayerPrefs under the
 * record keys that ScoreCount builds, from component state, and from which audio sources are
 * playing. Some tests seed PlayerPrefs or set static options before Host.Start, so the game loads
 * with those values already in place.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>The rules and branches that the jobs rest on.</summary>
public class RuleTests : GameTest {
	[Fact]
	public void TimeAndScoreTextsAreFormatted () {
		// 12.96 gives "12.9", so the time text truncates rather than rounds.
		Assert.Equal ("12.9", ScoreCount.timeSTR (12.96f));
		// A negative time is shown as zero, not with a minus sign.
		Assert.Equal ("0.0", ScoreCount.timeSTR (-3));
		ScoreCount.scoreShields = 7;
		ScoreCount.scoreShieldMax = 12;
		// The shield count is padded to two digits, so 7 of 12 reads "07/12".
		Assert.Equal ("07/12", ScoreCount.scoreSTR ());
	}

	[Fact]
	public void RecordsFollowEachModesRule () {
		Host.Start ();
		ToRange ("OpenArcadeMode");
		void Shots () {
			// The record for 5, 7, 4 is 4 if lower is better and 7 if higher is better.
			foreach (int shots in new[] { 5, 7, 4 }) {
				ScoreCount.scoreBullets = shots;
				ScoreCount.CheckScoreBullets ();
			}
		}
		// Shoot-all: fewer shots and less time are better.
		Shots ();
		Assert.Equal (4, PlayerPrefs.GetInt (ScoreCount._SCORE_BULLETS_RECORD ()));
		foreach (float time in new[] { 8f, 9f }) {
			ScoreCount.scoreTime = time;
			ScoreCount.CheckScoreTime ();
		}
		// Time 8 beats the later 9, so 8 stays the shoot-all record.
		Assert.Equal (8, PlayerPrefs.GetFloat (ScoreCount._SCORE_TIME_RECORD ()));
		// Time challenge: more shots and shields are kept; the time used, level time less time left, the lower the better.
		Run ("shoot MenuButton");
		ToRange ();
		Shots ();
		Assert.Equal (7, PlayerPrefs.GetInt (ScoreCount._SCORE_BULLETS_RECORD ()));
		foreach (float timeLeft in new[] { 5f, 3f, 7f }) {
			ScoreCount.scoreTime = timeLeft;
			ScoreCount.CheckScoreTime ();
		}
		Assert.Equal (8, PlayerPrefs.GetFloat (ScoreCount._SCORE_TIME_RECORD ()));
		// Shields 2 then 1: the higher count, 2, is kept.
		foreach (int shields in new[] { 2, 1 }) {
			ScoreCount.scoreShields = shields;
			ScoreCount.CheckScoreShields ();
		}
		Assert.Equal (2, PlayerPrefs.GetInt (ScoreCount._SCORE_SHIELD_RECORD ()));
		Assert.Equal ("2", Text ("ScoreBulletsRecordTXT"));
	}

	[Fact]
	public void ShotgunAndSniperRifleUnlockFromLevelOneRecordsWithTheSoundOnce () {
		// The keys hold mode 2 level 1 for time and mode 1 level 1 for shots. A time of 14.9
		// unlocks the shotgun and 15 locks it again. 16 shots keeps the sniper rifle locked and 15
		// unlocks it.
		string timeRecord = "SCORE_TIME_RECORD_Strzelnica_R_STANDARD_M_2_L_1", shotRecord = "SCORE_BULLETS_RECORD_Strzelnica_R_STANDARD_M_1_L_1";
		PlayerPrefs.SetFloat (timeRecord, 14.9f);
		PlayerPrefs.SetInt (shotRecord, 16);
		Host.Start ();
		ToRange ();
		Assert.False (Get<CaseOpener> (Const.GUN_CASE_SHOTGUN).locked);
		Assert.True (Get<CaseOpener> (Const.GUN_CASE_SNIPER_RIFLE).locked);
		Assert.True (Playing (Const.AUDIO_UNLOCKGUN));
		PlayerPrefs.SetFloat (timeRecord, 15);
		PlayerPrefs.SetInt (shotRecord, 15);
		for (int load = 0; load < 2; load++) {
			Run ("shoot MenuButton", "click EasyMode", "wait 0.6");
			Assert.True (Get<CaseOpener> (Const.GUN_CASE_SHOTGUN).locked);
			Assert.False (Get<CaseOpener> (Const.GUN_CASE_SNIPER_RIFLE).locked);
			// Both loads unlock the rifle, but the unlock sound plays only on the first.
			Assert.Equal (load == 0, Playing (Const.AUDIO_UNLOCKGUN));
		}
	}

	[Theory]
	[InlineData ("Rifle", "CaseRifle", 3, 0.3f)]
	[InlineData ("Pistol", "CasePistol", 1, 0.2f)]
	[InlineData ("Shotgun", "CaseShotGun", 10, 0.8f)]
	[InlineData ("SniperRifle", "CaseSniperRifle", 1, 1.6f)]
	public void EachGunFiresItsVolleysWithItsCooldown (string gun, string gunCase, int shots, float cooldown) {
		// Marking both cases opened makes all four guns choosable.
		PlayerPrefs.SetInt (Const.PREFS_CASE_OPENED + Const.CASE_ID_SHOTGUN, 1);
		PlayerPrefs.SetInt (Const.PREFS_CASE_OPENED + Const.CASE_ID_SNIPERRIFLE, 1);
		Host.Start ();
		ToRange ();
		Run ("shoot " + gunCase, "shoot " + gun, "shoot StartButton", "shoot Target1");
		// One shot at a target uses up one volley: the shotgun counts 10 shots, the pistol 1.
		Assert.Equal (shots, ScoreCount.scoreBullets);
		Assert.Equal (cooldown, Get<Shoot> ("Gun").nextShotDelayTime);
	}

	[Fact]
	public void TheTriggerFollowsTheChosenControls () {
		Host.Start ();
		ToRange ();
		Run ("wait 1");
		Find ("Head").transform.LookAt (Find ("Bottle").transform);
		Get<GvrHead> ("Head").mouseEnabled = true;
		// With mouse control on, Pull leaves the aimed-at bottle standing. With the gamepad on,
		// Pull still misses, and only a one-frame Fire1 press destroys it.
		Pull ();
		Assert.NotNull (Find ("Bottle"));
		Get<GvrHead> ("Head").mouseEnabled = false;
		GameOptions.gamepadEnabled = true;
		Pull ();
		Assert.NotNull (Find ("Bottle"));
		Input.SetButtonDown ("Fire1", true);
		PlayerLoop.Frame (Host.FrameTime);
		Input.SetButtonDown ("Fire1", false);
		Assert.Null (Find ("Bottle"));
	}

	[Fact]
	public void RandomAudioPlaysOneOfItsSetAndCanStopTheRest () {
		Host.Start ();
		ToRange ();
		string[] names = { Const.AUDIO_MISSEDSHOT1, Const.AUDIO_MISSEDSHOT2, Const.AUDIO_MISSEDSHOT3, Const.AUDIO_MISSEDSHOT4 };
		foreach (string name in names)
			Get<AudioSource> (name).Play ();
		Const.randomAudio (names, true);
		// With all four playing, the true flag leaves exactly one still playing.
		string picked = Assert.Single (Array.FindAll (names, Playing));
		Const.randomAudio (names, false);
		Assert.True (Playing (picked));
	}

	[Fact]
	public void TheHardLevelsOwnTimeStartsItsChallenge () {
		Host.Start ();
		Run ("click OpenChallengeMode", "click HardMode", "wait 0.6");
		Assert.Equal ("60.0", Text ("ScoreTXT"));
		Run ("shoot StartButton");
		// After starting, the counter reads about 59, one second below the hard level's 60.
		Assert.InRange (ButtonPress.timeCounter, 58.9, 59.1);
	}
}
