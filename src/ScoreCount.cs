/*
 * Keeps a shooting round's scores in static fields and saves records and lifetime totals in
 * PlayerPrefs. Hit and shot events call AddScoreShield and AddScoreBullet, which raise counters
 * and refresh TextMesh labels found by name. Reaching the shield maximum calls GameOver, which
 * stops the timer, checks time, bullets and shields against the stored records for the current
 * mode, and spawns one result board from Resources. Start must run first so that the key prefixes
 * carry the active scene name. Every record display ends in SetupUnlockedGuns, which opens or
 * unlocks gun cases from stored records and flags.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ScoreCount : MonoBehaviour
{

    /// <summary>
    /// Builds a PlayerPrefs key from a prefix, the random flag, the mode and the level. For
    /// example, prefix "P" with isRandom false, mode 1 and level 2 gives "P_R_" + Const.STANDARD +
    /// "_M_1_L_2", so each mode and level keeps a separate record.
    /// </summary>
    public static string
        _SCORE_NAME(string scoreName, bool isRandom, int gameMode, int gameLevel) 
    {
        return scoreName + "_R_" +(isRandom?Const.RANDOM:Const.STANDARD) + "_M_" + gameMode + "_L_" + gameLevel;
    }
    /// <summary>
    /// Uses the current mode and level with isRandom fixed to false, so keys built here always
    /// carry the standard flag.
    /// </summary>
    public static string
        _SCORE(string scoreName)
    {
        return _SCORE_NAME(scoreName, false, GameOptions.gameModeID, GameOptions.gameLevel);
    }

    /// <summary>
    /// Suffix Unity gives instantiated copies; ResetScores uses it to find the spawned share board
    /// by name.
    /// </summary>
    public static string OBJ__CLONE = "(Clone)";
    public static string OBJ_RESULT_SPAWNER_POINT = "ResultSpawnerPoint";
    public static string OBJ_BOARD_RESULT_M1 = "CongratulationsShieldMode1";
    public static string OBJ_BOARD_RESULT_M2 = "CongratulationsShieldMode2";
    public static string OBJ_BOARD_RESULT_M2_NOOB = "CongratulationsForNoobMode2";

    /// <summary>
    /// Key prefixes that Start reassigns with the scene name appended. The overall keys are used as
    /// they are, without mode or level.
    /// </summary>
    public static string
        SCORE_SHIELD_RECORD = "SCORE_SHIELD_RECORD_" ,
        SCORE_SHIELD_OVERALL = "SCORE_SHIELD_OVERALL_",
        SCORE_TIME_RECORD = "SCORE_TIME_RECORD_",
        SCORE_TIME_OVERALL = "SCORE_TIME_OVERALL_",
        SCORE_BULLETS_RECORD = "SCORE_BULLETS_RECORD_",
        SCORE_BULLETS_OVERALL = "SCORE_BULLETS_OVERALL_";


    public static string _SCORE_SHIELD_RECORD()
    {
        return _SCORE(SCORE_SHIELD_RECORD);
    }
    public static string _SCORE_TIME_RECORD()
    {
        return _SCORE(SCORE_TIME_RECORD);
    }
    public static string _SCORE_BULLETS_RECORD()
    {
        return _SCORE(SCORE_BULLETS_RECORD);
    }

    /// <summary>
    /// AddScoreShield ends the round when scoreShields equals this value.
    /// </summary>
    public static int scoreShieldMax = 0;
    public static int scoreShields = 0;
    public static int scoreShieldsRecord = 0;
    public static int scoreShieldsOverallRound = 0;
    public static int scoreShieldsOverallEver = 0;

    public static float scoreTime = 0;
    public static float scoreTimeRecord = 0;
    public static int bestScoreTime = 0;

    public static int scoreBullets = 0;
    public static int scoreBulletsRecord = 0;
    public static int bestScoreBullets = 0;
    public static int scoreBulletsOverallRound = 0;
    public static int scoreBulletsOverallEver = 0;

    /// <summary>
    /// Keeps GameOver from spawning a second result board until ResetScores clears it.
    /// </summary>
    public static bool resultSpawnerCreated = false;

    public static bool gameOver = true;

    public static GameObject congratulationsMode1;
    public static GameObject congratulationsMode2;
    public static GameObject congratulationsForNoobMode2;

    /// <summary>
    /// In time-challenge mode, false makes GameOver spawn the congratulation board and true spawns
    /// the other one.
    /// </summary>
    public static bool timesUp = true;

    public static void
        AddScoreShield()
    {
        // Raises the round and lifetime counts and saves the lifetime total at once. The equality
        // test ends the round only on exactly reaching the maximum, so later hits do not call
        // GameOver again.
        scoreShields++;
        scoreShieldsOverallRound++;
        scoreShieldsOverallEver++;
        PlayerPrefs.SetInt(SCORE_SHIELD_OVERALL, scoreShieldsOverallEver);
        SetScoreTXT(scoreSTR());

        if (scoreShields == scoreShieldMax)
        {
            GameOver();
        }
    }

    public static void
        PracticeReset()
    {

        // Reopens play without clearing any counters.
        gameOver = false;
        ButtonPress.timeIsRunning = true;
    }

    public static void
        GameOver()
    {

        // Practice mode leaves the shields active; the other modes call DisableShield on every
        // child of the object named Shields.
        if (GameOptions.gameModeID==GameOptions.GAME_MODE_PRACTICE)
        {
            scoreTime = ButtonPress.timeCounter;
        }
        else
        {
            // DISABLE FIRING AFTER MAX SCORE/MAX TIME IS ACHIEVED
            foreach (Transform cube in GameObject.Find("Shields").transform)
            {
                cube.GetComponent<RaiseUp>().DisableShield();
            }
        }

        // Every mode copies the timer into scoreTime before the checks below, because
        // CheckScoreTime reads it.
        scoreTime = ButtonPress.timeCounter;


        ButtonPress.timeIsRunning = false;
        gameOver = true;
        CheckScoreTime();
        CheckScoreBullets();
        CheckScoreShields();

        // Only shoot-all and time-challenge spawn a board; in practice mode nothing spawns and the
        // flag stays false.
        if (!resultSpawnerCreated)
        {
            if (GameOptions.gameModeID==GameOptions.GAME_MODE_SHOOT_ALL)
            {
                GameObject auxResultSpawner = GameObject.Find(OBJ_RESULT_SPAWNER_POINT);
                congratulationsMode1 = (GameObject)(Resources.Load(OBJ_BOARD_RESULT_M1));
                Instantiate(congratulationsMode1, auxResultSpawner.transform.position, auxResultSpawner.transform.rotation);

                resultSpawnerCreated = true;
            }
            else if (GameOptions.gameModeID == GameOptions.GAME_MODE_TIME_CHALLENGE)
            {
                if (!timesUp)
                {
                    GameObject auxResultSpawner = GameObject.Find(OBJ_RESULT_SPAWNER_POINT);
                    congratulationsMode2 = (GameObject)(Resources.Load(OBJ_BOARD_RESULT_M2));
                    Instantiate(congratulationsMode2, auxResultSpawner.transform.position, auxResultSpawner.transform.rotation);

                    resultSpawnerCreated = true;

                }
                else
                {
                    GameObject auxResultSpawner = GameObject.Find(OBJ_RESULT_SPAWNER_POINT);
                    congratulationsForNoobMode2 = (GameObject)(Resources.Load(OBJ_BOARD_RESULT_M2_NOOB));
                    Instantiate(congratulationsForNoobMode2, auxResultSpawner.transform.position, auxResultSpawner.transform.rotation);

                    resultSpawnerCreated = true;

                }
            }
        }
           
    }

    public static string
        timeSTR(float timeFLOAT)
    {
        if (timeFLOAT < 0)
        {
            timeFLOAT = 0;
        }
        // Truncates to one decimal instead of rounding: 12.37 gives floor 12, then floor(123.7) =
        // 123 and 123 % 10 = 3, so the result is "12.3". Negative input shows as "0.0".
        return Mathf.Floor(timeFLOAT)+"."+(Mathf.Floor(timeFLOAT*10)%10);
    }

    public static string
        scoreSTR()
    {
        // Pads each side to two digits, so 7 of 12 gives "07/12"; values of 100 or more print in
        // full.
        return (scoreShields < 10 ? "0" : "") + scoreShields+"/"+ (scoreShieldMax < 10 ? "0" : "") + scoreShieldMax;
    }

    public static void
        CheckScoreShields()
    {
        switch (GameOptions.gameModeID)
        {
            case GameOptions.GAME_MODE_TIME_CHALLENGE:
                {
                    // A record of zero counts as unset, so any score replaces it, zero included.
                    if (scoreShields > scoreShieldsRecord || scoreShieldsRecord == 0)
                    {
                        scoreShieldsRecord = scoreShields;
                        PlayerPrefs.SetInt(_SCORE_SHIELD_RECORD(), scoreShieldsRecord);
                        // The show method reads the value back from PlayerPrefs, updates the label
                        // and re-checks the gun unlocks.
                        ShowScoreShieldsRecord();
                    }
                    break;
                }
        }
    }

    public static void
        ShowScoreShieldsRecord()
    {
        scoreShieldsRecord = PlayerPrefs.GetInt(_SCORE_SHIELD_RECORD());
        if (scoreShieldsRecord>0)
            GameObject.Find("ScoreBulletsRecordTXT").GetComponent<TextMesh>().text = (scoreShieldsRecord) + "";
        SetupUnlockedGuns();
    }

    public static void
        CheckScoreTime()
    {
        switch (GameOptions.gameModeID)
        {
            case GameOptions.GAME_MODE_SHOOT_ALL:
                // Shoot-all keeps the lowest time, and a zero record counts as unset, so the first
                // finished round always becomes the record.
                if (scoreTime < scoreTimeRecord || scoreTimeRecord == 0)
                { 
                    scoreTimeRecord = scoreTime;
                    PlayerPrefs.SetFloat(_SCORE_TIME_RECORD(), scoreTimeRecord);
                    ShowScoreTimeRecord();
                }
                break;
            case GameOptions.GAME_MODE_TIME_CHALLENGE:
                // Stores the time used, the level's time less the time left in scoreTime. For
                // example, a 30 s level with 8 s left stores 22.
                float timeUsed = GameOptions.LEVEL_TIME[GameOptions.gameLevel][GameOptions.gameModeID] - scoreTime;

                // Keeps the lowest time used, again with zero meaning unset.
                if (timeUsed < scoreTimeRecord || scoreTimeRecord == 0)

                {
                    scoreTimeRecord = timeUsed;
                    PlayerPrefs.SetFloat(_SCORE_TIME_RECORD(), scoreTimeRecord);
                    ShowScoreTimeRecord();
                }
                break;
        }
    }

    public static void
        SetScoreTXT(string txt)
    {
        // In shoot-all the score goes to ScoreTXT; in every other mode it goes to TimeTXT.
        // SetTimeTXT swaps the labels the other way.
        GameObject.Find( GameOptions.gameModeID == GameOptions.GAME_MODE_SHOOT_ALL?"ScoreTXT":"TimeTXT").GetComponent<TextMesh>().text = txt;
    }

    public static void
        SetTimeTXT(string txt)
    {
        GameObject.Find(GameOptions.gameModeID == GameOptions.GAME_MODE_SHOOT_ALL ? "TimeTXT" : "ScoreTXT").GetComponent<TextMesh>().text = txt;
    }


    public static void
        ShowScoreTime()
    {
        // Clamps the stored scoreTime itself, not only the text shown.
        if (scoreTime < 0)
        {
            scoreTime = 0;
        }
        SetTimeTXT(timeSTR(scoreTime));
    }

    public static void
        ShowScoreTimeRecord()
    {

        // Reloads the value from PlayerPrefs. A missing key gives 0, which leaves the label as it
        // was.
        scoreTimeRecord = PlayerPrefs.GetFloat(_SCORE_TIME_RECORD());
        print("SCORE TIMERECORD="+ scoreTimeRecord);
        if (scoreTimeRecord > 0)
            GameObject.Find("TimeRecordTXT").GetComponent<TextMesh>().text = timeSTR(scoreTimeRecord);

        SetupUnlockedGuns();
    }

    public static void 
        CheckScoreBullets()
    {
        // Shoot-all keeps the fewest bullets and time-challenge keeps the most. Both treat a zero
        // record as unset.
        switch (GameOptions.gameModeID)
        {
            case GameOptions.GAME_MODE_SHOOT_ALL:
                if (scoreBullets < scoreBulletsRecord || scoreBulletsRecord == 0)
                {
                    scoreBulletsRecord = scoreBullets;
                    PlayerPrefs.SetInt(_SCORE_BULLETS_RECORD(), scoreBulletsRecord);
                    ShowScoreBulletsRecord();
                }
                break;
            case GameOptions.GAME_MODE_TIME_CHALLENGE:
                // Reads the stored value first, so the comparison uses the record saved under the
                // current key.
                scoreBulletsRecord = PlayerPrefs.GetInt(_SCORE_BULLETS_RECORD());
                if (scoreBullets > scoreBulletsRecord || scoreBulletsRecord == 0)
                {
                    scoreBulletsRecord = scoreBullets;
                    PlayerPrefs.SetInt(_SCORE_BULLETS_RECORD(), scoreBulletsRecord);
                }
                break;
        }


    }

    public static void
        ShowScoreBullets()
    {
        GameObject.Find("ScoreBulletsTXT").GetComponent<TextMesh>().text = scoreBullets + "";
    }

    public static void
        ShowScoreBulletsRecord()
    {
        scoreBulletsRecord = PlayerPrefs.GetInt(_SCORE_BULLETS_RECORD());
        if (scoreBulletsRecord>0)
            GameObject.Find("ScoreBulletsRecordTXT").GetComponent<TextMesh>().text = (scoreBulletsRecord) + "";

        SetupUnlockedGuns();
    }

    public static void
        AddScoreBullet()
    {
        // Shows the count at once. The lifetime total is saved on every shot under the scene key,
        // with no mode or level in it.
        scoreBullets++;
        ShowScoreBullets();

        scoreBulletsOverallRound++;
        scoreBulletsOverallEver++;
        PlayerPrefs.SetInt(SCORE_BULLETS_OVERALL, scoreBulletsOverallEver);
    }

    private void
        Start()
    {

        // Gives each scene its own records and totals. These assignments must come before the
        // PlayerPrefs reads below and before any key is built.
        SCORE_SHIELD_RECORD = "SCORE_SHIELD_RECORD_" + SceneManager.GetActiveScene().name;
        SCORE_SHIELD_OVERALL = "SCORE_SHIELD_OVERALL_" + SceneManager.GetActiveScene().name;
        SCORE_TIME_RECORD = "SCORE_TIME_RECORD_" + SceneManager.GetActiveScene().name;
        SCORE_TIME_OVERALL = "SCORE_TIME_OVERALL_" + SceneManager.GetActiveScene().name;
        SCORE_BULLETS_RECORD = "SCORE_BULLETS_RECORD_" + SceneManager.GetActiveScene().name;
        SCORE_BULLETS_OVERALL = "SCORE_BULLETS_OVERALL_" + SceneManager.GetActiveScene().name;


        // Applies the VR option to GvrViewer before the labels are set.
        GvrViewer.Instance.VRModeEnabled = GameOptions.vrEnabled;
        // Loads the lifetime totals so that increments continue from the saved values; missing
        // keys give 0.
        scoreShieldsOverallEver = PlayerPrefs.GetInt(SCORE_SHIELD_OVERALL);
        scoreBulletsOverallEver = PlayerPrefs.GetInt(SCORE_BULLETS_OVERALL);

        SetScoreTXT("00/00");
        // Shows the level's time limit, read from the table by level and then mode; for example,
        // 30 becomes "30.0".
        SetTimeTXT(GameOptions.LEVEL_TIME[GameOptions.gameLevel][GameOptions.gameModeID]+".0");

        // Shows the record label for the current mode; the time record below is shown in every
        // mode.
        switch (GameOptions.gameModeID)
        {
            case GameOptions.GAME_MODE_SHOOT_ALL:
                {
                    ShowScoreBulletsRecord();
                    break;
                }
            case GameOptions.GAME_MODE_TIME_CHALLENGE:
                {

                    ShowScoreShieldsRecord();
                    break;
                }
            case GameOptions.GAME_MODE_PRACTICE:
                {
                    break;
                }
        }
            ShowScoreTimeRecord();

    }

    public static void
        ResetScores()
    {
        // Removes the spawned share board, then zeroes each counter and refreshes its label,
        // giving "00/" plus the maximum, "0" and "0.0".
        Destroy(GameObject.Find("ShareShield"+OBJ__CLONE));
        resultSpawnerCreated = false;
        Shoot.isShareCreated = false;
        Shoot.roundBulletsNumber = 0;
        scoreShields = 0;
        SetScoreTXT(scoreSTR());
        scoreBullets = 0;
        ShowScoreBullets();
        scoreTime = 0;
        ShowScoreTime();
    }

    public static void
        SetupUnlockedGuns() //playerprefs: exists = 1 :)
    {

        // Each case found in the scene whose opened flag equals 1 is opened again with
        // OpenCase(false); cases not in the scene are skipped.
        if (GameObject.Find(Const.GUN_CASE_RIFLE)) {
            CaseOpener caseOpener = GameObject.Find(Const.GUN_CASE_RIFLE).GetComponent<CaseOpener>();
            if (PlayerPrefs.GetInt(Const.PREFS_CASE_OPENED + caseOpener.caseID) == 1)
            {
                caseOpener.OpenCase(false);
            }
        }

        if (GameObject.Find(Const.GUN_CASE_PISTOL)) {
            CaseOpener caseOpener = GameObject.Find(Const.GUN_CASE_PISTOL).GetComponent<CaseOpener>();
            if (PlayerPrefs.GetInt(Const.PREFS_CASE_OPENED + caseOpener.caseID) == 1)
            {
                caseOpener.OpenCase(false);
            }
        }

        // The shotgun unlocks when the standard level-one time-challenge record for this scene is
        // above 0 and below 15, or when its opened flag is already set.
        float time_record = PlayerPrefs.GetFloat(_SCORE_NAME(SCORE_TIME_RECORD, false, GameOptions.GAME_MODE_TIME_CHALLENGE, GameOptions.GAME_LEVEL_1_ORIGINAL));
        if ((time_record < 15 && time_record>0) || PlayerPrefs.GetInt(Const.PREFS_CASE_OPENED + Const.CASE_ID_SHOTGUN) == 1)
        {
            if (GameObject.Find(Const.GUN_CASE_SHOTGUN)) {
                CaseOpener caseOpener = GameObject.Find(Const.GUN_CASE_SHOTGUN).GetComponent<CaseOpener>(); 
                caseOpener.UnlockCase();
                if (PlayerPrefs.GetInt(Const.PREFS_CASE_OPENED + caseOpener.caseID) == 1)
                {
                    // An already opened case is opened again only while scoreTime is zero. A case
                    // not yet opened gets the unlock sound instead.
                    if (scoreTime == 0)
                    {
                        caseOpener.OpenCase(false);
                    }
                }
                else
                {
                    PlayNewGunUnlockedAudio(caseOpener.caseID);
                }
            }
        }

        Debug.Log("1. Score Time = " + scoreTime);
        int bullets_record = PlayerPrefs.GetInt(_SCORE_NAME(SCORE_BULLETS_RECORD, false, GameOptions.GAME_MODE_SHOOT_ALL, GameOptions.GAME_LEVEL_1_ORIGINAL));
        // The sniper rifle unlocks when the standard level-one shoot-all bullet record is between
        // 1 and 15 inclusive, so 15 unlocks it and 16 does not. It also unlocks when its opened
        // flag is set.
        if ((bullets_record <= 15 && bullets_record > 0) || PlayerPrefs.GetInt(Const.PREFS_CASE_OPENED + Const.CASE_ID_SNIPERRIFLE) == 1)
        {
            if (GameObject.Find(Const.GUN_CASE_SNIPER_RIFLE)) {
                CaseOpener caseOpener = GameObject.Find(Const.GUN_CASE_SNIPER_RIFLE).GetComponent<CaseOpener>();
                caseOpener.UnlockCase();
                if (PlayerPrefs.GetInt(Const.PREFS_CASE_OPENED + caseOpener.caseID) == 1)
                {
                    if (scoreTime == 0)
                    {
                        Debug.Log("2. Score Time = " + scoreTime);
                        caseOpener.OpenCase(false);
                    }
                }
                else
                {
                    PlayNewGunUnlockedAudio(caseOpener.caseID);
                }
            }
        }

    }

    /********************************* AUDIO RELATED *********************************/
    private static void
        PlayNewGunUnlockedAudio(int caseID)
    {
        // The unlocked flag limits the sound to once per case. It is set right after playback is
        // scheduled one second later.
        if (PlayerPrefs.GetInt(Const.PREFS_CASE_UNLOCKED + caseID) == 0)
        {
            GameObject.Find(Const.AUDIO_UNLOCKGUN).GetComponent<AudioSource>().PlayDelayed(1f);
            PlayerPrefs.SetInt(Const.PREFS_CASE_UNLOCKED + caseID, 1);
        }
    }

    private void
        Update()
        {


    }
}
