/*
 * Lets the player fire the held weapon with the gaze trigger, the gamepad button or a demandShot
 * request, and uses the same aim to press in-world objects such as menu buttons, case openers and
 * gun switches. Update runs a cooldown and draws it on the CooldownTXT, CooldownPlane and
 * CooldownSphere objects. When a trigger arrives after the cooldown, Update casts one aim ray that
 * either activates the first matching component it hits or queues a shot. Firing only stores a
 * volley count and a ray count, and ShootBullet, repeated every 0.1 s from Start, spends one
 * volley per tick by spawning bullets, spread rays and bullet holes. While a round's timer runs,
 * rays that miss shields are counted and set off a random missed-shot sound.
 */
using UnityEngine;
using UnityEngine.UI;


public class Shoot : MonoBehaviour
{
    public static int weaponID = 0; // ID of the gun in use
    public GameObject bullet;
    public GameObject bulletHole;
    public int bulletsNumber;

    /// <summary>
    /// Seconds since the last shot. Update adds Time.deltaTime each frame, and both the fire path
    /// and every ray in ShootBullet reset it to 0, so the next shot waits until it exceeds
    /// nextShotDelayTime.
    /// </summary>
    private float nextShotCounter;
    public float nextShotDelayTime = 0.5f; // Shot delay

    /// <summary>
    /// Static, so there is one count for all Shoot instances. It rises by one per trigger pull, not
    /// per ray or per volley.
    /// </summary>
    public static int roundBulletsNumber;

    private AudioSource audioReload;
    private AudioSource audioGun;

    public static bool isShareCreated;

    public static Quaternion headRotation;
    public static Vector3 headPosition;
    public static Vector3 headForward;

    /// <summary>
    /// Lets other code request a shot. The request still waits for the cooldown, and it is cleared
    /// as soon as the fire block runs, even if the aim ray then hits a button instead of firing.
    /// </summary>
    public bool demandShot = false;
    /// <summary>
    /// Volleys still to fire. ShootBullets sets it, and each ShootBullet tick that fires lowers it
    /// by one.
    /// </summary>
    public int shootCount = 0;      // Number of shots to be fired
    public int rayCountPerShot;     // Number of rays per shot
    /// <summary>
    /// Misses needed before a missed-shot sound plays. Rays set it per weapon (shotgun 10, rifle
    /// 12, sniper rifle 2), and other weapons keep the current value, which is 5 at start.
    /// </summary>
    private int necessaryMissedShots = 5;
    private int missedShot = 0;
    /// <summary>
    /// Counts how often the missed-shot sound has played, starting from 1.
    /// </summary>
    private int counterMissedShots = 1;

    private void SetupGun()
    {
        // The gun is taken to be the last child of the object named GunAndHand. If no object has
        // that name, Find returns null and the next line throws.
        GameObject gunAndHand = GameObject.Find("GunAndHand");
        GameObject gun = gunAndHand.transform.GetChild(gunAndHand.transform.childCount - 1).gameObject;
        audioGun = gun.GetComponent<AudioSource>();
    }

    // Use this for initialization
    void Start()
    {
        // Starts ShootBullet at once and repeats it every 0.1 s for the life of the component.
        // Ticks with no queued volley do nothing, and this timing is what spaces the rifle's three
        // volleys 0.1 s apart.
        InvokeRepeating("ShootBullet", 0f, 0.1f);
        audioReload = GetComponent<AudioSource>();
        // The weapon id outlives the scene, so the gun sound is taken now as well as on a switch.
        SetupGun();
    }

    // Update is called once per frame
    void Update()
    {
        // Each known weapon sets its own cooldown. An ID that matches none keeps the last value,
        // which is 0.5 s before any match.
        if (weaponID == Const.GUN_RIFLE)
        {
            nextShotDelayTime = 0.3f;
        }
        if (weaponID == Const.GUN_PISTOL)
        {
            nextShotDelayTime = 0.2f;
        }
        if (weaponID == Const.GUN_SHOTGUN)
        {
            nextShotDelayTime = 0.8f;
        }
        if (weaponID == Const.GUN_SNIPERRIFLE)
        {
            nextShotDelayTime = 1.6f;
        }

        GameObject cooldownPlane = GameObject.Find("CooldownPlane");
        // Shows the time left. For example, the sniper rifle's 1.6 s with 0.4 s gone leaves 1.2 s,
        // and 0.12 is capped to 0.05, so the plane is 0.0125 wide and the sphere 0.15. With 0.3 s
        // left the scale is 0.03, the plane 0.0075 and the sphere 0.09, so both shrink only in the
        // last 0.5 s.
        if ((nextShotDelayTime - nextShotCounter) >= 0f)
        {
            GameObject.Find("CooldownTXT").GetComponent<TextMesh>().text = (nextShotDelayTime - nextShotCounter).ToString("F2");
            float cooldownScale = 0.1f * (nextShotDelayTime - nextShotCounter);
            if (cooldownScale > 0.05f) cooldownScale = 0.05f;
            cooldownPlane.transform.localScale = new Vector3(cooldownScale * 0.25f, 0.0f, 0.005f);
            GameObject.Find("CooldownSphere").transform.localScale = new Vector3(1, 1, 1) * cooldownScale * 3f;
        }
        else
        {
            // Once the cooldown has passed, the text reads 0 and both indicators collapse to zero
            // size.
            GameObject.Find("CooldownTXT").GetComponent<TextMesh>().text = "0";
            cooldownPlane.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
            GameObject.Find("CooldownSphere").transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
        }

        // && binds tighter than ||. The gaze trigger counts only when the gamepad is off and Head
        // has mouse look off and gyro not disabled. Fire1 counts only when the gamepad is on, and
        // demandShot counts on its own. All three also need the cooldown to have passed.
        if ((GvrViewer.Instance.Triggered && !GameOptions.gamepadEnabled && !GameObject.Find("Head").GetComponent<GvrHead>().mouseEnabled && !GameObject.Find("Head").GetComponent<GvrHead>().demandNoGyro ||
            Input.GetButtonDown("Fire1") && GameOptions.gamepadEnabled) && nextShotCounter > nextShotDelayTime
            || demandShot && nextShotCounter > nextShotDelayTime)
        {
            demandShot = false;
            RaycastHit hit;
            // Casts one ray along the object's right axis, up to 100 units. If it hits nothing, no
            // shot is queued and no click plays.
            if (Physics.Raycast(new Ray(transform.position, transform.right), out hit, 100))
            {
                // The components are checked in this order, and only the first one found is acted
                // on. CaseOpener is read from the hit collider's parent and the rest from the
                // collider itself, so a collider with no parent skips the case check.
                CaseOpener caseOp = hit.collider.transform.parent ? hit.collider.transform.parent.GetComponent<CaseOpener>() : null;
                if (caseOp != null)
                {
                    caseOp.OpenCase(true);
                }
                else
                {
                    ShareSpawner shareSP = hit.collider.GetComponent<ShareSpawner>();
                    if (shareSP != null)
                    {
                        shareSP.Share();
                    }
                    else
                    {
                        CongratulationsSpawner congratulationsSP = hit.collider.GetComponent<CongratulationsSpawner>();
                        if (congratulationsSP != null)
                        {
                            congratulationsSP.Share();
                        }
                        else
                        {

                            DestroyOnShot dos = hit.collider.GetComponent<DestroyOnShot>();
                            if (dos != null)
                            {
                                dos.DestroyThis();
                            }
                            else
                            {

                                ChangeWeaponColor cw = hit.collider.GetComponent<ChangeWeaponColor>();
                                if (cw != null)
                                {
                                    cw.ChangeColor();
                                }
                                else
                                {
                                    ButtonPress button = hit.collider.GetComponent<ButtonPress>();
                                    if (button != null)
                                    {
                                        button.ButtonIsPress();
                                    }
                                    else
                                    {
                                        LoadCustomTexture loadTex = hit.collider.GetComponent<LoadCustomTexture>();
                                        if (loadTex != null)
                                        {
                                            loadTex.Load();
                                        }
                                        else
                                        {
                                            MenuButton menB = hit.collider.GetComponent<MenuButton>();
                                            if (menB != null)
                                            {
                                                menB.GoToMenu();
                                            }
                                            else
                                            {
                                                SwitchGun gun = hit.collider.GetComponent<SwitchGun>();
                                                if (gun != null)
                                                {
                                                    gun.WeaponSwitch();
                                                    // Re-reads audioGun after the switch so it follows
                                                    // whichever child of GunAndHand is now last.
                                                    SetupGun();
                                                }
                                                else if (weaponID > 0)
                                                {
                                                    Debug.Log("1. Shoot WILL SHOOT");
                                                    // Reached only when the hit object has none of the
                                                    // checked components and weaponID is above 0, so
                                                    // weapon 0 never fires.
                                                    audioGun.Play();

                                                    // The rifle fires 3 single-ray volleys 0.1 s apart.
                                                    // The shotgun fires one volley of 10 rays. Others
                                                    // fire one ray.
                                                    int shootingCount = 1;
                                                    int raysPerShot = 1;
                                                    if (weaponID == Const.GUN_RIFLE) { shootingCount = 3; raysPerShot = 1; }
                                                    if (weaponID == Const.GUN_SHOTGUN) { shootingCount = 1; raysPerShot = 10; }
                                                    ShootBullets(shootingCount, raysPerShot);

                                                    // The cooldown restarts here and again for every ray
                                                    // in ShootBullet. For the rifle, the wait therefore
                                                    // effectively runs from its third volley, 0.2 s
                                                    // later.
                                                    nextShotCounter = 0f;
                                                    bulletsNumber++;
                                                    roundBulletsNumber++;
                                                    Debug.Log("2. Shoot DID SHOOT");
                                                }
                                            }
                                        }
                                    }
                                }

                            }
                        }
                    }
                }

                // The click plays for any hit, whether an object was activated, a shot was queued
                // or nothing happened.
                GameObject.Find("SoundCLICK").GetComponent<AudioSource>().Play();
            }
        }

        nextShotCounter += Time.deltaTime;
    }


    /// <summary>
    /// Only queues the volley for ShootBullet, replacing any volley count still pending.
    /// </summary>
    void ShootBullets(int _shootCount, int _rayCountPerShot)
    {
        shootCount = _shootCount;
        rayCountPerShot = _rayCountPerShot;
    }

    void ShootBullet()
    {
        // Half-width of the random spread. The weapon branches below change it per ray, and the
        // pistol and any other weapon keep 0.01.
        float acc = 0.01f;

        if (shootCount > 0)
        {
            // Each pass is one ray: it spawns a bullet object and casts its own instant ray.
            for (int i = rayCountPerShot; i > 0; i--)
            {

                // Both branches score and spawn the bullet in the same way and differ only in the
                // spread and the miss threshold they set.
                if (weaponID == Const.GUN_SHOTGUN)
                {
                    if (ButtonPress.timeIsRunning)
                    {
                        // Score is added only while the round timer runs and once per ray, so a
                        // shotgun trigger pull adds 10.
                        ScoreCount.AddScoreBullet();
                    }

                    // Real bullet
                    Instantiate(bullet, transform.position, transform.rotation);

                    nextShotCounter = 0f;
                    necessaryMissedShots = 10;
                    acc = 0.05f;

                }
                if (weaponID != Const.GUN_SHOTGUN)
                {
                    if (ButtonPress.timeIsRunning)
                    {
                        ScoreCount.AddScoreBullet();
                    }

                    // Real bullet
                    Instantiate(bullet, transform.position, transform.rotation);

                    nextShotCounter = 0f;
                    if (weaponID == Const.GUN_RIFLE)
                    {
                        acc = 0.02f;
                        necessaryMissedShots = 12;
                    }
                    if (weaponID == Const.GUN_SNIPERRIFLE)
                    {
                        acc = 0.000f;
                        necessaryMissedShots = 2;
                    }
                }

                // Fake bullets which is INSTANT
                Vector3 dir = transform.right;
                // Each axis gets a uniform offset in [-acc, acc]. For example, acc 0.05 with
                // Random.value 0.8 gives 0.1 × 0.8 − 0.05 = 0.03, and the sniper rifle's acc of 0
                // leaves the aim unchanged.
                dir.z += (acc * 2f) * Random.value - acc;
                dir.y += (acc * 2f) * Random.value - acc;
                dir.x += (acc * 2f) * Random.value - acc;
                RaycastHit hit;
                if (Physics.Raycast(new Ray(transform.position, dir), out hit, 100))
                {
                    // No hole is made on congratulations or gun-switch targets.
                    bool createBulletHole = true;
                    if (hit.collider.transform.GetComponent<CongratulationsSpawner>() != null) createBulletHole = false;
                    if (hit.collider.transform.GetComponent<SwitchGun>() != null) createBulletHole = false;


                    // The hole's up axis faces the surface normal, and the hole is parented to the
                    // hit object so it moves with it.
                    if (createBulletHole)
                        Instantiate(bulletHole, hit.point, Quaternion.FromToRotation(Vector3.up, hit.normal)).transform.parent = hit.transform;

                    // A ShieldCenter collider gets HitShield, and any other collider counts as a
                    // miss. Rays that hit nothing within 100 units are not counted at all.
                    ShieldCenter shieldScr = hit.collider.GetComponent<ShieldCenter>();
                    if (shieldScr != null)
                    {
                        shieldScr.HitShield();
                    }
                    else
                    {
                        // Missing counting
                        if (ButtonPress.timeIsRunning)
                        {
                            missedShot++;
                            // With the shotgun's threshold of 10, a single volley of 10 rays that
                            // all miss plays the sound at once.
                            if (missedShot >= necessaryMissedShots)
                            {
                                Const.randomAudio(new string[] { Const.AUDIO_MISSEDSHOT1, Const.AUDIO_MISSEDSHOT2, Const.AUDIO_MISSEDSHOT3, Const.AUDIO_MISSEDSHOT4, Const.AUDIO_MISSEDSHOT5, Const.AUDIO_MISSEDSHOT6, Const.AUDIO_MISSEDSHOT7, Const.AUDIO_MISSEDSHOT8 }, false);
                                counterMissedShots++;
                                missedShot = 0;
                            }
                        }
                    }

                }
            }
            // One volley is spent per tick, so the rifle's three volleys fire over three ticks 0.1
            // s apart.
            shootCount--;
        }
    }
}
