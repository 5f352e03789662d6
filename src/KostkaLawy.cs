/*
 * Each frame, within zasieg of the Player-tagged object found in Start, randomly fires pocisk at
 * the player and hovers oko one unit toward them with damped jitter; outside it, every 1 to 5
 * seconds it plays dzwiek and sends oko to a random nearby point.
 */
using UnityEngine;

public class KostkaLawy : MonoBehaviour {

	public float zasieg = 15;
    public float speed = 2;
    public float scale = 1;
	public GameObject oko;
	public GameObject tarcza;
	public GameObject pocisk;
	public AudioClip hitTarczy;
	public AudioClip dzwiek;
	private GameObject player;
    private Vector3 random;
    private Vector3 offset;
    private float x = 1;
    /// <summary>
    /// Starts below zero so the first out-of-range frame picks a wander target at once.
    /// </summary>
    private float timer = -1;
    private bool once;
    Vector3 moveTowards;

	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag("Player");

        random = new Vector3(Random.Range(0, 0.33F), Random.Range(0, 0.33F), Random.Range(0, 0.33F));
        offset = random;
	}
	
	// Update is called once per frame
	void Update () {
		if (Vector3.Distance(player.transform.position,transform.position) < zasieg) {
			// The integer Range gives 0 to 999, so 23 of every 1000 frames fire, about 1.4 shots a
			// second at 60 fps.
			if (Random.Range(0, 1000) <= 22) {
				Debug.Log("shot");
				GetComponent<AudioSource>().PlayOneShot(hitTarczy);
				GameObject bullet = Instantiate (pocisk, oko.transform.position + (player.transform.position - oko.transform.position).normalized, oko.transform.rotation);
				bullet.GetComponent<Rigidbody> ().AddForce ((player.transform.position - bullet.transform.position).normalized * 1000f);
			}

            offset += new Vector3(Random.Range(-0.5F, 0.5F), Random.Range(-0.5F, 0.5F), Random.Range(-0.1F, 0.1F));
            // Scaling by deltaTime each frame damps the accumulated jitter: at 60 fps an x of 0.4
            // becomes about 0.007, so the clamps below mostly matter at low frame rates.
            offset *= Time.deltaTime;

            if (offset.x > 0.1F)
                offset.x = 0.1F;
            if (offset.y > 0.5F)
                offset.y = 0.5F;
            if (offset.z > 0.1F)
                offset.z = 0.1F;
            if (offset.x < -0.1F)
                offset.x = -0.1F;
            if (offset.y < -0.5F)
                offset.y = -0.5F;
            if (offset.z < -0.1F)
                offset.z = -0.1F;

            moveTowards = transform.position + (player.transform.position - transform.position).normalized + offset;
            oko.transform.position = Vector3.MoveTowards(oko.transform.position, moveTowards, Time.deltaTime * speed);
			oko.transform.LookAt(player.transform);
			oko.transform.Rotate (0, 90, 0);
			// Returning skips the move at the end, so the eye moves only once per frame.
			return;
		} else {
			timer -= Time.deltaTime;

			if (timer <= 0) {
				GetComponent<AudioSource>().PlayOneShot(dzwiek);
				// Integer overload, giving a whole 1 to 5 seconds.
				timer = Random.Range (1, 6);
                offset = new Vector3(Random.Range(-4 * scale, 4 * scale), Random.Range(-1 * scale, 4 * scale), Random.Range(-4 * scale, 4 * scale));
                moveTowards = transform.position + offset * 0.75F;
				oko.transform.LookAt (transform.position + offset);
				oko.transform.Rotate (0, 90, 0);
			}
		}

		oko.transform.position = Vector3.MoveTowards(oko.transform.position, moveTowards, Time.deltaTime * speed);

	}
}
