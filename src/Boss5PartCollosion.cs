/*
 * Tracks health for one destructible boss part and reacts to player bullets and bombs. Each hit
 * subtracts damage. The first hit that leaves the part below half health sends Retreat to
 * eventTarget. Reaching zero plays a pooled death animation, stops any cannon on the part and
 * raises the static onPartDestroyedEvent, which Boss5Script counts. A head part takes no damage
 * while any child of Claw is still active. Frame events on the death animation then swap the
 * sprite to its destroyed version, destroy disableObjects and finally hide the pooled animator.
 */
using UnityEngine;
using System;

public class Boss5PartCollosion : MonoBehaviour {
    /// <summary>
    /// Added to Constant's level-based boss health in Start to form both the current and the
    /// maximum health.
    /// </summary>
    public float BASE_HEALTH;
    public DTO.UnitMetaInfo mMetaIfo;
    /// <summary>
    /// Guards the death branch so the animation and the destroyed event fire once, even when later
    /// hits push health further below zero.
    /// </summary>
    bool isDestroyed=false;
    public bool isHead;
    [SerializeField]
    GameObject Claw;

    public HitAnimationHandler hitAnimationPrefab;

    public tk2dSpriteAnimator deathAnimation;
    public Vector3 blastOffset;

    float MAX_HEALTH = 100.0f;
    float CurrentHealth = 100.0f;
	
    int clawCount = 2;
    /// <summary>
    /// Set when Retreat is first sent, so each part sends it at most once.
    /// </summary>
    bool hasRetreated = false;

    public GameObject eventTarget;
    public GameObject[] disableObjects;

    /// <summary>
    /// Static, so one event is shared by every part instance; subscribers are not told which part
    /// died.
    /// </summary>
    public static event Action onPartDestroyedEvent;


    /// <summary>
    /// Start creates the pool that getDeathAnimation spawns from, then sets health; for example,
    /// BASE_HEALTH 40 plus a level bonus of 60 gives 100, so Retreat comes below 50.
    /// </summary>
    void Start()
    {

        //NOTE* IMP DONT COMMENT THIS!!!
        ObjectPool.CreatePool<tk2dSpriteAnimator>(deathAnimation);
        CurrentHealth = BASE_HEALTH + Constant.getBossHealth( Constant.CURRENT_LVL );
        MAX_HEALTH = CurrentHealth;

    }

    void Update()
    {
        // Added inside .cs due to prefab - subpart issue with rigidbody	
        if (gameObject.rigidbody != null)
            gameObject.rigidbody.WakeUp();

    }






    /// <summary>
    /// Deals 1 damage to the player on every physics step the player's collider stays inside this
    /// trigger.
    /// </summary>
    public void OnTriggerStay(Collider colObject)
    {
        if (colObject.gameObject.tag.Equals(Constant.TAG_PLAYER))
        {
            print("colliding with player TANK PARTTT");
            PlayerCollisionScript mPlayerScript = colObject.gameObject.GetComponent<PlayerCollisionScript>();
            mPlayerScript.damagePlayer(1);
        }


    }



    public void OnTriggerEnter(Collider colObject)
    {
        // Bullet hits are handled only while this object has a rigidbody.
        if (gameObject.rigidbody != null)
        {
            PlayerBullet mBullet = colObject.gameObject.GetComponent<PlayerBullet>();
            if (mBullet != null)
            {

                if (mBullet.isPlayerBullet == true)
                {

                    // Non-laser bullets go back to their pool on impact; lasers stay active and
                    // can hit again.
                    if (mBullet.isLaser == false)
                        colObject.gameObject.GetComponent<PlayerBullet>().Recycle();

                    // A head ignores the hit while any claw is active; the hit that finds all
                    // claws gone only clears isHead, so damage starts with the following hit.
                    if (isHead)
                    {
                        if (areClawsDestoryed())
                            isHead = false;
                       
                        return;
                    }

                    if (hitAnimationPrefab != null)
                    {
                        Constant.getSoundManager().playSound(Constant.Sounds.PLAYERHIT);                        
                        // The hit effect spawns at the bullet's position and is then moved 0.5
                        // along negative z.
                        GameObject mBulletAnimation = ObjectPool.Spawn(hitAnimationPrefab,colObject.transform.position).gameObject;                        
                        mBulletAnimation.transform.Translate(0, 0, -0.5f);

                    }

                    CurrentHealth -= (mBullet.DAMAGE);
                    // Health can drop below zero; the isDestroyed check limits this branch to a
                    // single run.
                    if (CurrentHealth <= 0 && !isDestroyed)
                    {
						
                        
                        if(deathAnimation!=null)
                        {
                            tk2dSpriteAnimator mDeathAnimation = getDeathAnimation();
                            
                            // Assigned rather than added, so the pooled animator reports its frame
                            // events only to this part.
                            mDeathAnimation.AnimationEventTriggered = HandleAnimationEvent;
                            mDeathAnimation.PlayFrom(0);
                         }
                        
                        
                        isDestroyed = true;

                        Cannon mCannon =
                            gameObject.GetComponent<Cannon>();
                        if (mCannon != null)
                        {
                            mCannon.triggerOff();
                            if (mCannon.laserInstace != null)
                            {
                                mCannon.laserInstace.gameObject.SetActive(false);
                            }

                        }

                        StopAllCoroutines();
                        

                        if (onPartDestroyedEvent != null)
                            onPartDestroyedEvent();
						
                    }
                    else if(CurrentHealth < MAX_HEALTH/2 && !hasRetreated)
                    {
                        hasRetreated = true;
                        if (eventTarget != null)
                            eventTarget.SendMessage("Retreat");
                    }
					
                }
            }
        }




    }




    /// <summary>
    /// Follows the bullet path but uses Constant.BOMB_DAMAGE, skips the rigidbody and bullet
    /// checks, and never sends Retreat.
    /// </summary>
    public void onBombCollisionEffect(Collider colObject)
    {                        
        if (isHead)
        {
            if (areClawsDestoryed())
                isHead = false;
            return;
        }


        if (hitAnimationPrefab != null)
        {
            Constant.getSoundManager().playSound(Constant.Sounds.PLAYERHIT);
            GameObject mBulletAnimation = ObjectPool.Spawn(hitAnimationPrefab, colObject.transform.position).gameObject;
            mBulletAnimation.transform.Translate(0, 0, -0.5f);

        }

        CurrentHealth -= (Constant.BOMB_DAMAGE);
        if (CurrentHealth <= 0 && !isDestroyed)
        {


            if (deathAnimation != null)
            {
                tk2dSpriteAnimator mDeathAnimation = getDeathAnimation();

                mDeathAnimation.AnimationEventTriggered = HandleAnimationEvent;
                mDeathAnimation.PlayFrom(0);
            }


            isDestroyed = true;

            Cannon mCannon =
                gameObject.GetComponent<Cannon>();
            if (mCannon != null)
            {
                mCannon.triggerOff();
                if (mCannon.laserInstace != null)
                {
                    mCannon.laserInstace.gameObject.SetActive(false);
                }

            }

            StopAllCoroutines();


            if (onPartDestroyedEvent != null)
                onPartDestroyedEvent();

        }        
    }

    /// <summary>
    /// Checks only the direct children of Claw; an empty Claw counts as all destroyed.
    /// </summary>
    public bool areClawsDestoryed()
    {

        foreach (Transform claw in Claw.transform)
        {
            if (claw.gameObject.activeSelf)
                return false;
        }

        return true;

    }

  

    /// <summary>
    /// Spawns from the pool created in Start, placed at this part's position plus blastOffset.
    /// </summary>
    public tk2dSpriteAnimator getDeathAnimation() {


        return ObjectPool.Spawn(deathAnimation ,this.gameObject.transform.position +blastOffset );


    }



    /// <summary>
    /// Runs on frame events of the death clip; the event strings must match the clip's eventInfo
    /// exactly.
    /// </summary>
    private void HandleAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
    {
        tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
		
        if(frame.eventInfo.Equals("DisbleRenderOfParent"))
        {
			
		    collider.enabled= false;			
		    tk2dSprite sprite = GetComponent<tk2dSprite>();
            // Needs a sprite named like the current one with "Des" appended to exist in the same
            // collection.
            sprite.SetSprite(sprite.CurrentSprite.name+ "Des");

            foreach(GameObject obj in disableObjects)
            {
                Destroy(obj);
            }
			
			TimeTriggerController timeTrigger = gameObject.GetComponent<TimeTriggerController>();
			if (timeTrigger != null)
                Destroy(timeTrigger);
			
        }
		
		else if(frame.eventInfo.Equals("AnimationEnded"))
        {		
            // Deactivates the pooled animator so the pool can hand it out again.
            animator.gameObject.SetActive(false);
		}		
		
		
		
        // Runs on every event frame, whatever its text, so the cannon stays off through the
        // animation.
        Cannon mCannon =
               gameObject.GetComponent<Cannon>();
        if (mCannon != null)
        {
            mCannon.triggerOff();
        }

    }



}
