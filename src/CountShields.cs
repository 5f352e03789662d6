/*
 * On start, stores the number of direct children as the maximum shield score.
 */
using UnityEngine;

public class CountShields : MonoBehaviour {
	public int childCount;

	void Start () {
		ScoreCount.scoreShieldMax = this.transform.childCount;
	}
	
	void Update () {
	}
}
