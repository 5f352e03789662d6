/*
 * WeaponSwitch plays the switch sound, stops each named gun track and the welcome track, and
 * schedules the chosen weapon's track. It then sets Shoot.weaponID, replaces the children of
 * GunAndHand with a fresh copy of weapon, and hands that copy to ChangeWeaponColor.
 */
using UnityEngine;

public class SwitchGun : MonoBehaviour {

    public GameObject weapon;
    public int weaponID;

    public void WeaponSwitch() {
        // Sound (WeaponSFX)
        GameObject.Find("BulletSpawn").GetComponent<AudioSource>().Play();

        foreach (var infix in Const.GUN_CASES) {
            if (infix != "") {
                GameObject.Find("audio" + infix).GetComponent<AudioSource>().Stop();
            }
        }
        GameObject.Find("WelcomeAudio").GetComponent<AudioSource>().Stop();

        // weaponID indexes Const.GUN_CASES, so it must be within its range.
        GameObject.Find("audio" + Const.GUN_CASES[weaponID]).GetComponent<AudioSource>().PlayDelayed(0.25f);

        // Bullet type
        Shoot.weaponID = weaponID;

        // Destroy existing weapon
        var gun = GameObject.Find("GunAndHand");
        var count = gun.transform.childCount;
        // Removes every current child, last index first.
        while (count > 0) {
            --count;
            Destroy(gun.transform.GetChild(count).gameObject);
        }
        // Create new one
        var newGun = Instantiate(weapon, new Vector3(), gun.transform.rotation);
        // Parenting and then zeroing the local position places the gun at GunAndHand's origin.
        newGun.transform.parent = gun.transform;
        newGun.transform.localPosition = new Vector3();
        newGun.transform.localRotation = weapon.transform.localRotation;
        ChangeWeaponColor.currentWeapon = newGun;

    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update () {
		
	}
}
