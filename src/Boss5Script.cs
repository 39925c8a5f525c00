/*
 * Runs a boss made of separate parts that fight in turn and may then merge. startBoss starts the
 * first part after 3 s and subscribes to part destruction. Each PartRetreating call sends the next
 * part in, and after the last one combine either ends the level or merges the parts into one
 * wandering boss with its weapons back on. Every destroyed part lowers BossGunCount; at zero, the
 * explosion sequence plays and onLevelComplete is scheduled. OnDestroy removes the static
 * subscription.
 */
using UnityEngine;
using System.Collections;

public class Boss5Script : BaseBossScript
{

    public Boss5CenterPartController[] parts;
    public Collider[] colliders;
    public Cannon[] cannons;
    
    /// <summary>
    /// Index into parts of the next part to send in.
    /// </summary>
    int currentPart = 0;

    public GameObject sourceSelfMovement;
    public GameObject glow;

    /// <summary>
    /// Set by startBoss. It decides whether combine merges, which gun count follows, whether the
    /// glow shows and whether two parts start together.
    /// </summary>
    int difficultyLevel = 1;
    public bool isBoss;
    public float shakeMagnitude = 1;
    // Use this for initialization
    void Start()
    {

    }

    IEnumerator combine()
    {

        // At difficulty 5 or below, no merge happens and the level completes 2 s later.
        if (difficultyLevel <= 5)
        {
            
            print("************ LEVEL COMPLETE ********************");
            Invoke("onLevelComplete", 2);
        }else{



            // At difficulty 6–7, the objects of colliders[1] and colliders[2] are deactivated and
            // 3 parts remain to destroy; higher levels keep them and need 5.
            if (difficultyLevel <= 7){
                colliders[1].gameObject.SetActive(false);
                colliders[2].gameObject.SetActive(false);
                BossGunCount = 3;
            }else{
                BossGunCount = 5;
            }



            // Colliders and cannons are switched off so nothing fires or takes hits during the
            // merge animation.
            foreach (Collider col in colliders)
            {
                col.enabled = false;
                Cannon cannonObj= col.gameObject.GetComponent<Cannon>();
                if (cannonObj != null)
                {
                    cannonObj.triggerOff();
                }
            }

            foreach (Cannon cannon in cannons)
            {
                cannon.triggerOff();
            }

            yield return new WaitForSeconds(1);

            // The camera shake lasts 5 s, matching the 1+1+2+1 s of waits that follow.
            iTween.ShakePosition(GameObject.Find("tk2dCamera"), new Vector3(2, 2, 0), 5);
            // BroadcastMessage reaches this object and all its children; DontRequireReceiver lets
            // objects without the method ignore it.
            BroadcastMessage("JoinParts", SendMessageOptions.DontRequireReceiver);

            yield return new WaitForSeconds(1);
            BroadcastMessage("CombinePhase1",SendMessageOptions.DontRequireReceiver);

            yield return new WaitForSeconds(2);
            BroadcastMessage("CombinePhase2",SendMessageOptions.DontRequireReceiver);

            yield return new WaitForSeconds(1);

            iTween.ShakePosition(gameObject, new Vector3(shakeMagnitude, shakeMagnitude, 0), 1);
            
            // Enabling the collider components does not reactivate colliders[1] and colliders[2],
            // whose objects stay inactive at difficulty 6–7.
            foreach (Collider col in colliders)
            {
                col.enabled = true;
                Cannon cannonObj = col.gameObject.GetComponent<Cannon>();
                if (cannonObj != null)
                {
                    cannonObj.triggerOn();
                }
                TimeTriggerController timeTrigger = col.gameObject.GetComponent<TimeTriggerController>();
                if (timeTrigger != null)
                {
                    timeTrigger.enabled = true;
                }
            }
            foreach (Cannon cannon in cannons)
            {
                cannon.triggerOn();
                TimeTriggerController timeTrigger = cannon.gameObject.GetComponent<TimeTriggerController>();
                if (timeTrigger != null)
                {
                    timeTrigger.enabled = true;
                }
            }

            if(difficultyLevel > 7)
            {
                glow.SetActive(true);
            }

            collider.enabled = true;
            // From here the merged boss moves along points taken from sourceSelfMovement, looping,
            // with time 3 and delay 2.
            RandomMovement mov = gameObject.AddComponent<RandomMovement>();
            mov.source = sourceSelfMovement;
            mov.overrideUpdateCallBack = true;
            mov.loop = true;
            mov.time = 3;
            mov.delay = 2;
            mov.startFromFirstPoint = false;

        }

    }


    public void startBoss(bool BossFlag, int BossDifficultyLevel, int UnitDifficultyLevel)
    {
        if (!BossFlag)
        {
            return;
        }
        else
        {
            // The difficulty coroutine starts parts[0] after 3 s; the count of 17 applies only
            // until combine replaces it.
            StartCoroutine(setBossDifficulty(BossDifficultyLevel, 3));
            difficultyLevel = BossDifficultyLevel;
            BossGunCount = 17;
            // Static event: any Boss5PartCollosion destroyed in the scene decrements this boss's
            // count.
            Boss5PartCollosion.onPartDestroyedEvent += onDestoryPart;
        }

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

    IEnumerator setBossDifficulty(int pLevel, float delay)
    {
        yield return new WaitForSeconds(delay);
        
        // Starts parts[0] and moves currentPart to 1.
        parts[currentPart++].FightAlone();

    }



    /// <summary>
    /// Only cannons whose objects are active get their collider enabled; setRateOfFires skips
    /// inactive ones the same way.
    /// </summary>
    public void setColliders(Cannon[] mGun)
    {
        foreach (Cannon gun in mGun)
        {
            if (gun.gameObject.activeSelf)
                gun.collider.enabled = true;
        }

    }


    public void setRateOfFires(Cannon[] mGun,float rate)
    {

        foreach (Cannon gun in mGun)
        {
            if (gun.gameObject.activeSelf)
            {
                gun.rateOfFire = rate;
            }           
        }
    }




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
    /// Disables the collider first so the dying boss takes no more hits; the whole sequence runs 3
    /// s before the object deactivates.
    /// </summary>
    IEnumerator blastAnimations()
    {
        
        collider.enabled = false;
        
        yield return new WaitForSeconds(0.2f);
        blastOffset = new Vector3(60, 50, 0);
        playBlast(true);

        yield return new WaitForSeconds(0.2f);
        blastOffset = new Vector3(-70, 40, 0);
        playBlast(true);

        // Fading begins after the second blast and runs alongside the rest.
        GetComponent<FadeOutAllSprites>().enabled = true;

        yield return new WaitForSeconds(0.1f);
        blastOffset = new Vector3(-40, -60, 0);
        playBlast(true);

        yield return new WaitForSeconds(0.1f);
        blastOffset = new Vector3(50, -70, 0);
        playBlast(true);

        yield return new WaitForSeconds(0.2f);
        blastOffset = new Vector3(90, 50, 0);
        playBlast(true);

        yield return new WaitForSeconds(0.2f);
        blastOffset = new Vector3(-70, 40, 0);
        playBlast(true);


        yield return new WaitForSeconds(0.1f);
        blastOffset = new Vector3(-40, -90, 0);
        playBlast(true);

        yield return new WaitForSeconds(0.1f);
        blastOffset = new Vector3(80, -80, 0);
        playBlast(true);

        yield return new WaitForSeconds(1.8f);

        gameObject.SetActive(false);

    }



    /// <summary>
    /// At difficulty 9 or below, calls at currentPart 1, 2 and 3 send parts[1], [2] and [3], and
    /// the call at 4 runs combine. Above 9, the call at 1 sends parts[1] and [2] together, the next
    /// sends parts[3], the call at 4 only advances to 5, and the next runs combine. Either way,
    /// four calls are needed.
    /// </summary>
    void PartRetreating()
    {
        if (currentPart < 4)
        {

            if (difficultyLevel > 9 && currentPart == 1)
            {
                parts[currentPart++].FightAlone();
            }
            parts[currentPart++].FightAlone();
        }
        else if (difficultyLevel > 9 && currentPart == 4)
        {
            currentPart++;
        }
        else{
            StartCoroutine(combine());
        }

    }


    /// <summary>
    /// Removes the static subscription so the event no longer holds and calls this destroyed
    /// instance.
    /// </summary>
    void OnDestroy()
    {
        Boss5PartCollosion.onPartDestroyedEvent -= onDestoryPart;
    }

}
