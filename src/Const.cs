/*
 * Holds shared names for audio objects, gun cases and player-prefs key parts, plus gun ids that
 * index the case table. randomAudio looks audio objects up by name in the scene, so each name
 * passed to it must match a GameObject that carries an AudioSource.
 */
using UnityEngine;

public class Const : MonoBehaviour {
  public static string AUDIO_KILLSHIELD1 = "Shields";
  public static string AUDIO_KILLSHIELD2 = "Shields2";
  public static string AUDIO_KILLSHIELD3 = "Shields3";
  public static string AUDIO_KILLSHIELD4 = "Shields4";
  public static string AUDIO_KILLSHIELD5 = "Shields5";
  public static string AUDIO_KILLSHIELD6 = "Shields6";
  public static string AUDIO_MISSEDSHOT1 = "MissedShotAudio1";
  public static string AUDIO_MISSEDSHOT2 = "MissedShotAudio2";
  public static string AUDIO_MISSEDSHOT3 = "MissedShotAudio3";
  public static string AUDIO_MISSEDSHOT4 = "MissedShotAudio4";
  public static string AUDIO_MISSEDSHOT5 = "MissedShotAudio5";
  public static string AUDIO_MISSEDSHOT6 = "MissedShotAudio6";
  public static string AUDIO_MISSEDSHOT7 = "MissedShotAudio7";
  public static string AUDIO_MISSEDSHOT8 = "MissedShotAudio8";
  public static string AUDIO_TAKEWEAPON1 = "BulletSpawn";
  public static string AUDIO_BUTTON1 = "Button";
  public static string AUDIO_BUTTON2 = "Button2";
  public static string AUDIO_WELCOME = "WelcomeAudio";
  public static string AUDIO_UNLOCKGUN = "UnlockGunAudio";
  public static string GUN_CASE_RIFLE = "CaseRifle";
  public static string GUN_CASE_PISTOL = "CasePistol";
  public static string GUN_CASE_SHOTGUN = "CaseShotGun";
  public static string GUN_CASE_SNIPER_RIFLE = "CaseSniperRifle";

  // The empty values are placeholders.
  public static string[] GUN_CASES = new string[] {
    "",
    GUN_CASE_RIFLE,
    GUN_CASE_PISTOL,
    "",
    GUN_CASE_SHOTGUN,
    GUN_CASE_SNIPER_RIFLE
  };
  /// <summary>
  /// Same strings as the GUN_CASE_ names, but numbered by gun id instead of by case name.
  /// </summary>
  public static string AUDIO_UNLOCKGUNID1 = "CaseRifle";
  public static string AUDIO_UNLOCKGUNID2 = "CasePistol";
  public static string AUDIO_UNLOCKGUNID4 = "CaseShotGun";
  public static string AUDIO_UNLOCKGUNID5 = "CaseSniperRifle";

  /// <summary>
  /// Gun ids double as indexes into GUN_CASES, e.g. GUN_CASES[GUN_SHOTGUN] is GUN_CASES[4], which
  /// is CaseShotGun; ids 0 and 3 have no gun constant.
  /// </summary>
  public static int GUN_RIFLE = 1;
  public static int GUN_PISTOL = 2;
  public static int GUN_SHOTGUN = 4;
  public static int GUN_SNIPERRIFLE = 5;

  /// <summary>
  /// A case's id is the id of the gun inside it. The prefs keys below are followed by a case id.
  /// </summary>
  public static int CASE_ID_SHOTGUN = GUN_SHOTGUN;
  public static int CASE_ID_SNIPERRIFLE = GUN_SNIPERRIFLE;
  /// <summary>
  /// E.g. CASE_OPENED_ followed by CASE_ID_SHOTGUN gives CASE_OPENED_4.
  /// </summary>
  public static string PREFS_CASE_OPENED = "CASE_OPENED_";
  public static string PREFS_CASE_UNLOCKED = "CASE_UNLOCKED_";

  // Random/standard part of a record's key.
  public static string RANDOM = "RANDOM";
  public static string STANDARD = "STANDARD";

  /// <summary>
  /// Picks one of audioNames uniformly and plays the AudioSource on the GameObject of that name; an
  /// empty array gives count 0, the clamp turns the index into -1, and the array access fails.
  /// </summary>
  public static void randomAudio(string[] audioNames, bool preventAudioOverlay){
    int count = audioNames.Length;
    // Random.value can return exactly 1, which would give count, so the next check clamps it to the
    // last index.
    int randomPoint = (int)Mathf.Floor(count * Random.value);
    if(randomPoint == count){
      randomPoint = count-1;
    }
    string audioName = audioNames[randomPoint];
    // Stopping every listed source first leaves only the chosen clip playing, so repeated calls
    // don't stack sounds.
    if(preventAudioOverlay){
      foreach(string s in audioNames){
        GameObject.Find(s).GetComponent <AudioSource>().Stop();
      }
    }
    GameObject.Find(audioName).GetComponent <AudioSource>().Play();
  }

  void Start () {
  }

  void Update () {
  }
}
