using UnityEngine;

/// <summary>
/// A colour swatch: shooting it paints the gun in the hand with the swatch's own colour.
/// </summary>
public class ChangeWeaponColor : MonoBehaviour {
	public static GameObject currentWeapon;

	public void ChangeColor () {
		currentWeapon.GetComponent<Renderer> ().material.color = GetComponent<Renderer> ().material.color;
	}
}
