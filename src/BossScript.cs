/*
 * Drives a tank that acts either as a plain unit or as a boss. As a unit, startBoss turns on a
 * fixed set of guns for the unit's difficulty. As a boss, it deactivates guns by difficulty and
 * counts destroyed parts through TankPartCollision's static event. Each OnTriggerBoss call
 * advances a six-step gun pattern and now and then switches to a short burst where every gun
 * fires. Destroying the last counted part plays a timed explosion sequence and schedules
 * onLevelComplete.
 */
using UnityEngine;
using System.Collections;


public class BossScript : BaseBossScript
{
    [SerializeField]
    Cannon Barrel, BackLeft, BackRight, MidLeft, MidRight, FrontLeft, FrontRight, FrontMidLeft, FrontMidRight;
    [SerializeField]
    tk2dSprite ShadowSprite;
    public GameObject Laser;

    /// <summary>
    /// stepCount picks the pattern step, stepsSinceFireAll counts steps toward the next burst, and
    /// fireAllCount counts steps inside a burst.
    /// </summary>
    int stepCount = 0, stepsSinceFireAll = 0, fireAllCount = 0;
    bool hasFiredAll = false;
    /// <summary>
    /// Step threshold for the next burst. It cycles 7, 6, 5, 7, 6, 5…, because dropping to 4 resets
    /// it to 7.
    /// </summary>
    private int CURRENTFIREALLCOUNT = FIREALLCOUNT_INIT;
    private const int TOTAL_WAYPOINTS = 6, STOP_FIRE_ALL_COUNT = 4;
    private const int FIREALLCOUNT_INIT = 7, FIREALLCOUNT_RESET = 4;
    public bool isBoss;

    // Use this for initialization
    void Start()
    {

    }





    public void startBoss(bool BossFlag, int BossDifficultyLevel, int UnitDifficultyLevel)
    {
        if (!BossFlag)
        {
            // As a plain unit, the body is kept awake every frame and its collider enabled.
            enableWeapons(UnitDifficultyLevel);
            StartCoroutine(wakeRigidBody());
            transform.collider.enabled = true;
        }
        else
        {
            setBossDifficulty(BossDifficultyLevel);
            // The count ends one below the value setBossGunCount leaves.
            setBossGunCount();
            BossGunCount--;
            print("boss has : " + BossGunCount);
            TankPartCollision.onPartDestroyedEvent += onDestoryPart;
        }

    }

    private void enableWeapons(int pLevelNumber)
    {

        // Levels outside 1–9 turn on no guns.
        switch (pLevelNumber)
        {

            case 1:
            case 2:
                MidLeft.triggerOn();
                break;
            case 3:
            case 4:
                MidLeft.triggerOn();
                MidRight.triggerOn();
                Barrel.triggerOn();
                break;

            case 5:
            case 6:
                MidLeft.triggerOn();
                MidRight.triggerOn();
                Barrel.triggerOn();
                FrontRight.triggerOn();
                FrontLeft.triggerOn();

                break;

            case 7:
            case 8:
            case 9:
                BackLeft.triggerOn();
                BackRight.triggerOn();
                MidLeft.triggerOn();
                MidRight.triggerOn();
                Barrel.triggerOn();
                break;

            default:
                break;
        }

    }

    // Update is called once per frame
    void Update()
    {

    }


    /// <summary>
    /// Wakes the rigidbody at the end of every frame until the coroutine is stopped or the object
    /// is disabled.
    /// </summary>
    IEnumerator wakeRigidBody()
    {
        while (true)
        {
            yield return new WaitForEndOfFrame();
            gameObject.rigidbody.WakeUp();
        }

    }

    /// <summary>
    /// Each call advances the gun pattern by one step. The steps cycle through 0–5, and step 5 changes
    /// nothing.
    /// </summary>
    public void OnTriggerBoss()
    {
        // stepCount keeps rising during bursts, so the pattern resumes at whatever step the cycle
        // has reached.
        switchStates(stepCount % TOTAL_WAYPOINTS);
        stepCount++;

        // During a burst the pattern is frozen, and the burst ends on its 4th call. From a fresh
        // start, calls 1–7 raise stepsSinceFireAll to 7, and call 8 starts the first burst.
        if (hasFiredAll)
        {
            fireAllCount++;//Render some Fire All on Frames

            if (fireAllCount >= STOP_FIRE_ALL_COUNT)
            {
                fireAllCount = 0;
                fireAll(false);
            }
        }
        else
        {
            if (stepsSinceFireAll >= CURRENTFIREALLCOUNT)
            {

                // Bursts trigger at thresholds 7, then 6, then 5; decrementing 5 gives 4, which
                // resets to 7.
                CURRENTFIREALLCOUNT--;
                CURRENTFIREALLCOUNT = CURRENTFIREALLCOUNT <= STOP_FIRE_ALL_COUNT?FIREALLCOUNT_INIT:CURRENTFIREALLCOUNT;
                fireAll(true);
                stepsSinceFireAll = 0;
            }
            else
            {
                stepsSinceFireAll++;
            }
        }

    }


    /// <summary>
    /// Turning on lights the laser only if the Barrel object is active. Turning off stops the
    /// Barrel and hides the laser directly, while the other guns go through setGunTrigger and are
    /// skipped when inactive.
    /// </summary>
    void fireAll(bool flag)
    {
        hasFiredAll = flag;
        if (flag)
        {
            if (setGunTrigger(Barrel, true))
            {
                setLaserVisibility(true);
            }

        }
        else
        {
            Barrel.triggerOff();
            setLaserVisibility(false);

        }

        setGunTrigger(BackLeft, flag);
        setGunTrigger(BackRight, flag);
        setGunTrigger(MidLeft, flag);
        setGunTrigger(MidRight, flag);
        setGunTrigger(FrontLeft, flag);
        setGunTrigger(FrontRight, flag);
        setGunTrigger(FrontMidLeft, flag);
        setGunTrigger(FrontMidRight, flag);


    }

    void switchStates(int step)
    {
        // While a burst runs, pattern steps change nothing.
        if (hasFiredAll)
        {
            return;
        }

        switch (step)
        {
            // Step 0 ends the previous laser phase and opens with the mid and front guns.
            case 0:
                Barrel.triggerOff();
                setLaserVisibility(false);
                setGunTrigger(MidLeft, true);
                setGunTrigger(MidRight, true);
                setGunTrigger(FrontLeft, true);
                setGunTrigger(FrontRight, true);
                break;

            case 1:
                setGunTrigger(BackLeft, true);
                setGunTrigger(BackRight, true);
                break;

            case 2:
                setGunTrigger(FrontMidLeft, true);
                setGunTrigger(FrontMidRight, true);
                break;

            // No step turns FrontLeft and FrontRight off; they stay on from step 0 until a burst
            // ends.
            case 3:
                setGunTrigger(MidLeft, false);
                setGunTrigger(MidRight, false);
                setGunTrigger(FrontMidLeft, false);
                setGunTrigger(FrontMidRight, false);
                break;

            case 4:
                setGunTrigger(BackLeft, false);
                setGunTrigger(BackRight, false);
                // The laser shows only when the Barrel object is active.
                if (setGunTrigger(Barrel, true))
                {
                    setLaserVisibility(true);
                }
                break;
            default:break;
        }

    }

    /// <summary>
    /// Does nothing when no laser object is assigned.
    /// </summary>
    public void setLaserVisibility(bool flag)
    {
        if (Laser != null)
        {
            Laser.SetActive(flag);
        }
    }
    /// <summary>
    /// Lower difficulties deactivate more guns: six at 1–3, four at 4–6, two at 7–9, none at 10 or
    /// above. Deactivated guns are then skipped by setGunTrigger.
    /// </summary>
    void setBossDifficulty(int pLevel)
    {
        switch (pLevel)
        {
            case 1:
            case 2:
            case 3:
                MidLeft.gameObject.SetActive(false);
                MidRight.gameObject.SetActive(false);
                FrontLeft.gameObject.SetActive(false);
                FrontRight.gameObject.SetActive(false);
                FrontMidLeft.gameObject.SetActive(false);
                FrontMidRight.gameObject.SetActive(false);
                break;

            case 4:
            case 5:
            case 6:
                FrontLeft.gameObject.SetActive(false);
                FrontRight.gameObject.SetActive(false);
                FrontMidLeft.gameObject.SetActive(false);
                FrontMidRight.gameObject.SetActive(false);
                break;

            case 7:
            case 8:
            case 9:
                FrontLeft.gameObject.SetActive(false);
                FrontRight.gameObject.SetActive(false);                
                break;

            case 10:
                break;

            default:
                break;
        }

    }


    /// <summary>
    /// Returns whether the gun's object is active. Turning on skips guns already firing, so
    /// triggerOn is not repeated.
    /// </summary>
    private bool setGunTrigger(Cannon mGun, bool isOn)
    {

        if (mGun.gameObject.activeSelf)
        {
            if (isOn)
            {
                if (!mGun.isTriggerOn)
                    mGun.triggerOn();
            }
            else
            {
                mGun.triggerOff();
            }
            return true;
        }

        return false;
    }



    /// <summary>
    /// Called for every part destroyed through the static event. At zero, it plays the explosion
    /// sound, starts the blasts and calls onLevelComplete 2 s later.
    /// </summary>
    public void onDestoryPart()
    {
        BossGunCount--;
        if (BossGunCount <= 0)
        {

            Constant.getSoundManager().playSound(Constant.Sounds.BOSSEXPLODE);

            StartCoroutine(blastAnimations());
            

            print("************ LEVEL COMPLETE ********************");
            Invoke("onLevelComplete", 2);
        }
    }

    /// <summary>
    /// Four blasts at preset offsets over 0.6 s, then the object deactivates 1.8 s later.
    /// </summary>
    IEnumerator blastAnimations()
    {        
        yield return new WaitForSeconds(0.2f);
        blastOffset = new Vector3(60, 50, 0);
        playBlast();
        yield return new WaitForSeconds(0.2f);
        blastOffset = new Vector3(-70, 40, 0);
        playBlast();
        
        yield return new WaitForSeconds(0.1f);
        blastOffset = new Vector3(-40, -60, 0);
        playBlast();
        yield return new WaitForSeconds(0.1f);
        blastOffset = new Vector3(50, -70, 0);
        playBlast();

        yield return new WaitForSeconds(1.8f);

        gameObject.SetActive(false);

    }


    /// <summary>
    /// Removes the static subscription so the event no longer calls this destroyed instance.
    /// </summary>
    void OnDestroy()
    {
        TankPartCollision.onPartDestroyedEvent -= onDestoryPart;
    }



}
