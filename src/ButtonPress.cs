using UnityEngine;

/// <summary>
/// The start button: shooting it starts a round, and its Update runs the round's clock.
/// </summary>
public class ButtonPress : MonoBehaviour {
	public static float timeCounter;
	public static bool timeIsRunning;

	public void ButtonIsPress () {
		ScoreCount.ResetScores ();
		GameObject shields = GameObject.Find ("Shields");
		if (shields != null) {
			foreach (Transform shield in shields.transform) {
				shield.GetComponent<RaiseUp> ().ResetShield ();
			}
		}
		// Read now, so the level that the scene was loaded with gives the time.
		timeCounter = GameOptions.LEVEL_TIME [GameOptions.gameLevel] [GameOptions.gameModeID];
		ScoreCount.timesUp = false;
		ScoreCount.PracticeReset ();
	}

	void Update () {
		if (timeIsRunning) {
			// The time challenge and practice count down; the other modes count the time used.
			if (GameOptions.gameModeID == GameOptions.GAME_MODE_TIME_CHALLENGE || GameOptions.gameModeID == GameOptions.GAME_MODE_PRACTICE) {
				timeCounter -= Time.deltaTime;
			} else {
				timeCounter += Time.deltaTime;
			}
			ScoreCount.SetTimeTXT (ScoreCount.timeSTR (timeCounter));
			// The time challenge's end is RaiseUp's; practice ends here.
			if (GameOptions.gameModeID == GameOptions.GAME_MODE_PRACTICE && timeCounter <= 0) {
				ScoreCount.GameOver ();
			}
		}
	}
}
