/*
 * Fills in a result board's bullets, time and shield texts from the static ScoreCount totals
 * according to the game mode, and moves them to set positions when the active language is cn. The
 * confirm text stays hidden and Share ignores calls until Update has counted more than two
 * seconds. Share then spawns the share object at the result spawn point and removes the result
 * board that the current mode put up.
 */
using UnityEngine;

public class CongratulationsSpawner : MonoBehaviour {
	public GameObject share;
	public GameObject confirmTXT;

	/// <summary>
	/// Seconds since this object began updating; it is only compared with 2.
	/// </summary>
	float timeAlive;
	/// <summary>
	/// Set by Update after two seconds; until then Share does nothing, so early clicks are ignored.
	/// </summary>
	bool isClickable = false;

	public void Share(){
		if(isClickable){
			GameObject sharePlace = GameObject.Find (ScoreCount.OBJ_RESULT_SPAWNER_POINT);
			Instantiate(share, sharePlace.transform.position, sharePlace.transform.rotation);
			// The board to remove depends on the mode and, in the time challenge, on whether time
			// ran out; a time challenge where time ran out falls through to the NOOB board.
			if(GameOptions.gameModeID == GameOptions.GAME_MODE_SHOOT_ALL){
				Destroy(GameObject.Find(ScoreCount.OBJ_BOARD_RESULT_M1 + ScoreCount.OBJ__CLONE));
				return;
			}
			if(GameOptions.gameModeID == GameOptions.GAME_MODE_TIME_CHALLENGE && !ScoreCount.timesUp){
				Destroy(GameObject.Find(ScoreCount.OBJ_BOARD_RESULT_M2 + ScoreCount.OBJ__CLONE));
				return;
			}
			Destroy(GameObject.Find(ScoreCount.OBJ_BOARD_RESULT_M2_NOOB + ScoreCount.OBJ__CLONE));
			Destroy (this.gameObject);
		}
	}

	void Start () {
		this.confirmTXT.GetComponent <Renderer>().enabled = false;
		GameObject scoreBulletsTXT = GameObject.Find("BoardBulletsTXT");
		GameObject scoreTimeTXT = GameObject.Find("BoardTimeTXT");
		GameObject scoreShieldsTXT = GameObject.Find("BoardShieldsTXT");
		// Both boards show the time used: shoot-all's clock counts it, while the time challenge's
		// clock counts down, so its win board takes the time left from the level's limit.
		if (GameOptions.gameModeID == GameOptions.GAME_MODE_SHOOT_ALL) {
			scoreBulletsTXT.GetComponent<TextMesh>().text = "" + ScoreCount.scoreBullets;
			scoreTimeTXT.GetComponent<TextMesh>().text = ScoreCount.timeSTR(ScoreCount.scoreTime);
			if (LocalizationManager.ACTIVE_LANG == "cn") {
				scoreBulletsTXT.transform.localPosition = LocalizationManager.cnArcadeWinBulletsPosition;
				scoreTimeTXT.transform.localPosition = LocalizationManager.cnArcadeWinTimePosition;
			}
		} else if (GameOptions.gameModeID == GameOptions.GAME_MODE_TIME_CHALLENGE) {
			if (!ScoreCount.timesUp) {
				GameObject.Find ("BoardBulletsTXT").GetComponent<TextMesh> ().text = "" + ScoreCount.scoreBullets;
				// Time used is the level's limit minus the time left, e.g. 60 - 18 = 42 seconds.
				GameObject.Find ("BoardTimeTXT").GetComponent<TextMesh> ().text = ScoreCount.timeSTR (GameOptions.LEVEL_TIME [GameOptions.gameLevel] [GameOptions.gameModeID] - ScoreCount.scoreTime);
				if (LocalizationManager.ACTIVE_LANG == "cn") {
					scoreBulletsTXT.transform.localPosition = LocalizationManager.cnChallengeWinBulletsPosition;
					scoreTimeTXT.transform.localPosition = LocalizationManager.cnChallengeWinTimePosition;
				}
			}
			// Not every board has a shields text, so a missing one is skipped; when present it
			// shows the shields count whether or not time ran out.
			if (scoreShieldsTXT != null) {
				scoreShieldsTXT.GetComponent<TextMesh> ().text = "" + ScoreCount.scoreShields;
				if (LocalizationManager.ACTIVE_LANG == "cn") {
					scoreShieldsTXT.transform.localPosition = LocalizationManager.cnChallengeLosePosition;
				}
			}
		}
	}
	
	void Update () {
		timeAlive += Time.deltaTime;
		if(timeAlive > 2.0f){
			this.confirmTXT.GetComponent <Renderer>().enabled = true;
			isClickable = true;
		}
	}
}
