using UnityEngine;

/// <summary>
/// A gun case. Once open, its cover no longer stands in front of the gun inside, so the gun can be
/// shot and taken. A locked case stays shut until UnlockCase.
/// </summary>
public class CaseOpener : MonoBehaviour {
	public int caseID;
	public bool locked;
	public GameObject cover;

	public void UnlockCase () {
		locked = false;
	}

	/// <summary>
	/// shot is true when the player has just shot the case, and false when an earlier opening is
	/// restored; only a shot opening is heard.
	/// </summary>
	public void OpenCase (bool shot) {
		if (locked)
			return;
		cover.SetActive (false);
		PlayerPrefs.SetInt (Const.PREFS_CASE_OPENED + caseID, 1);
		if (shot)
			GetComponent<AudioSource> ().Play ();
	}
}
