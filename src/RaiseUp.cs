/*
 * Runs one pop-up target: after a delay it raises, can be hit for duration seconds, falls, and
 * repeats every animTime seconds until all its objectives are shot or it is disabled. ObjectsShot
 * counts objective hits and calls KillShield when the count reaches numberOfObjects. KillShield
 * scores once, then DisableShield stops the cycle. ResetShield restores everything for a new
 * round. In time challenge mode, Update also ends the game when the shared clock runs out.
 */
using UnityEngine;

public class RaiseUp : MonoBehaviour {

    public GameObject indicator;
    public GameObject ring;
    public bool canHit;
    private bool allHit;
    float duration = 4f;
    float minDuration = 1f;
    float durationJump = 1f;
    public bool isActive;
    public bool isRaised;
    float shieldTime;
    public float delayTime;
    public int numberOfObjects;
    int numberOfObjectsShot;
    public float animTime = 10f;

    /// <summary>
    /// ring is optional, so both ring helpers check it for null. indicator is not checked and must
    /// be assigned.
    /// </summary>
    void setRingEnabled() // need this method to make ring come back to singleColor
    {
        if (ring != null)
        {
            UISetup.setColorEnabled(ring);
        }
    }

    void setRingShot()
    {
        if (ring != null)
        {
            UISetup.setColorShot(ring);
        } 
    }

    void setIndicatorEnabled()
    {
        UISetup.setColorEnabled(indicator);
    }
    void setIndicatorShot()
    {
        UISetup.setColorShot(indicator);
    }
    void setIndicatorDisabled()
    {
        UISetup.setColorDisabled(indicator);
    }

    void animFall()
    {
        GetComponent<Animation>().CrossFade("Cube|fallDown");
    }
    void animRaise()
    {
        GetComponent<Animation>().CrossFade("Cube|raiseUp");
    }
    void SetDelayTime()
    {
        // Random.Range with int arguments returns 1 to 5. With random off, the Inspector value of
        // delayTime is kept.
        if (GameOptions.gameRandomEnabled)
            delayTime = Random.Range(1, 6);
        // A negative start makes Update wait delayTime seconds before the first raise.
        shieldTime = -delayTime;
    }

    public void ResetShield()
    {
        if (isRaised)
        {
            animFall();
        }
        canHit = true;
        allHit = false;
        numberOfObjectsShot = 0;
        isActive = true;
        isRaised = false;
        SetDelayTime();
        duration = 4f;
        setRingEnabled();
        setIndicatorDisabled();
        // Every child under this path must carry a ShieldCenter, whose objective is reset as well.
        Transform o = transform.Find("Cube/Shield/Objectives");
        if (o != null)
        {
            foreach(Transform obj in o)
            {
                obj.gameObject.GetComponent<ShieldCenter>().ResetObjective();
            }
        }
        
    }
    public void KillShield()
    {
        Debug.Log("7. KillShield WILL KILL");
        if (!ScoreCount.gameOver)
        {
            Debug.Log("8. KillShield NOT GAME OVER");
            // allHit and isActive stop the same target from scoring a second time.
            if (canHit && !allHit && isActive)
            {
                Debug.Log("9. KillShield CAN HIT");
                ScoreCount.AddScoreShield();
                allHit = true;
                numberOfObjectsShot = 0;
                setRingShot();
                Debug.LogError("10. KillShield RING COLOR");
                setIndicatorShot();
                Const.randomAudio(new string[] { Const.AUDIO_KILLSHIELD1, Const.AUDIO_KILLSHIELD2, Const.AUDIO_KILLSHIELD3, Const.AUDIO_KILLSHIELD4, Const.AUDIO_KILLSHIELD5, Const.AUDIO_KILLSHIELD6 }, false);
                // Drops the target and clears isActive, so Update stops the cycle until
                // ResetShield runs.
                DisableShield();
            }
        }
    }
    public void DisableShield()
    {
        canHit = false;
        Debug.Log("RaiseUp.DisableShield CanHit = false");
        if (isRaised)
        {
            animFall();
            // Outside game over, the indicator keeps the shot colour set by KillShield.
            if (ScoreCount.gameOver)
            {
                setIndicatorDisabled();
            }
        }
        isRaised = false;
        isActive = false;
    }
    public void ObjectsShot()
    {
        Debug.Log("3. RaiseUp ObjectsShot WILL SHOT");
        if (canHit)
        {
            Debug.Log("4. RaiseUp ObjectsShot CAN HIT");
            numberOfObjectsShot++;
            Debug.Log("5. RaiseUp ObjectsShot numberOfObjectsShot=" + numberOfObjectsShot);
            // Needs an exact match: with numberOfObjects 3, the third hit kills the shield.
            if (numberOfObjects == numberOfObjectsShot)
            {
                Debug.Log("6. RaiseUp ObjectsShot WILL KILL SHIELD");
                KillShield();
            }
        }
        
    }

    // Start is called before the first frame update
    void Start()
    {
        SetDelayTime();
        setIndicatorDisabled();
    }

    // Update is called once per frame
    void Update()
    {
        if (!ScoreCount.gameOver)
        {
            // Every RaiseUp in the scene makes this check. The clock is clamped to zero before the
            // game ends.
            if (GameOptions.gameModeID == GameOptions.GAME_MODE_TIME_CHALLENGE && ButtonPress.timeCounter <= 0.0f)
            {
                ButtonPress.timeCounter = 0f;
                ScoreCount.timesUp = true;
                ScoreCount.GameOver();
            }
            else if (!allHit && isActive)
            {
                // Example with delayTime 3: the target raises at 3 s, falls at 7 s, wraps to 0 at
                // 13 s and raises again right after. So it is up 4 s in every 10.
                if (shieldTime >= duration)
                {
                    if (isRaised)
                    {
                        Debug.LogError("RaiseUp WILL FALL");
                        isRaised = false;
                        canHit = false;
                        Debug.Log("RaiseUp.Update CanHit = false");
                        Debug.Log("RaiseUp CAN'T HIT");
                        setIndicatorDisabled();
                        animFall();
                        Debug.Log("RaiseUp DID FALL");
                    }
                }
                else if (shieldTime > 0f)
                {
                    if (!isRaised)
                    {
                        isRaised = true;
                        canHit = true;
                        setIndicatorEnabled();
                        animRaise();
                    }
                }

                // Wrapping to 0 rather than back to -delayTime means the delay applies only before
                // the first raise.
                shieldTime += Time.deltaTime;
                if (shieldTime >= animTime)
                {
                    shieldTime = 0;
                }
            }
        }
    }
}
