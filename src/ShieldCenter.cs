/*
 * A target that registers hits and, in practice mode, moves itself to random spots with a
 * shrinking time value. In practice mode, HitShield writes time into ScoreCount.scoreTime on the
 * first hit. In any mode, a hit that the parent's RaiseUp allows marks the target shot and
 * recolours it. When practice and start are set, Update moves the target after each hit, copies
 * time into ButtonPress.timeCounter and lowers time by 0.1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ShieldCenter : MonoBehaviour
{
    public GameObject 
        parentShield,
        objective;
    public float
        setTimeHere=6;
    public bool
        gotHit,
        practice,
        start,
        isPlaced;
    public float
        xRandom,
        yRandom,
        zRandom,
        time,
        timer;
    private float
        allTimer;
    


    private void
		Start()
    {
        // time and timer start at setTimeHere, which is 6 unless it is set otherwise.
        time = setTimeHere;
        timer = time;

    }

    private Color
        objectEnabledCOLOR = new Color( 1, 0.19607843137f, 0.19607843137f),
        objectShotCOLOR = new Color( 0.19607843137f, 1, 0.19607843137f);

    public void
        HitShield()
    {
        if(practice)
        {
            if (!gotHit)
            {
                // In practice mode gotHit becomes true here, so the check below sees it set and
                // skips the shot handling.
                gotHit = true;
				ScoreCount.scoreTime = time;
            }
        }

        
        if (!gotHit && parentShield.GetComponent<RaiseUp>().canHit)
        {

            Debug.Log("2B. GotHit = true");
            parentShield.GetComponent<RaiseUp>().ObjectsShot();

            gotHit = true;
            Debug.Log("11. GotHit = true");
            UISetup.setColorShot(gameObject);

        }
    }

    public void
        ResetObjective()
    {
        gotHit = false;

        UISetup.setColorEnabled(gameObject);
    }

    private void
        Update()
        {

        if (gotHit)
        {
            isPlaced = false;
        }



        if (practice && start) {


			allTimer += Time.deltaTime;

			if (!isPlaced)
            {
                ButtonPress.timeCounter = time;

				// Keeps x at -0.5 and draws y and z uniformly within plus or minus their ranges.
				transform.localPosition = new Vector3(-0.5f,Random.Range(-yRandom,yRandom),Random.Range(-zRandom,zRandom));
                isPlaced = true;

				ResetObjective ();
                // Each placement copies time first and then lowers it. Starting from 6, the fourth
                // placement sets timeCounter to 5.7.
                time -= 0.1f;
            }

        }

    }


}
