/*
 * Shared boss behaviour: counting active child guns, switching Cannon objects and their triggers
 * on or off, and playing a pooled death explosion. playBlast spawns the explosion from ObjectPool
 * at the boss position plus blastOffset, plays it from the start and hooks a handler. When a frame
 * carrying the "AnimationEnded" event fires, that handler hides the explosion, and in the
 * parameterless variant the boss as well. onLevelComplete passes this boss to the player's ending
 * animation.
 */
using UnityEngine;
using System;
using System.Collections;

public class BaseBossScript : MonoBehaviour {

	public PlayerControlScript Root;
	public int BossGunCount = 0;
	public Vector3 blastOffset = Vector3.zero;
	public tk2dSpriteAnimator deathAnimation;

	/// <summary>
	/// Loops forever, waking the rigidbody at the end of every frame so physics never lets it
	/// sleep; it ends only when stopped or when the object is deactivated.
	/// </summary>
	public IEnumerator wakeRigidBody(){
		while(true)
		{
			yield return new WaitForEndOfFrame();
			gameObject.rigidbody.WakeUp();
		}
	}

	/// <summary>
	/// Adds to BossGunCount instead of assigning, so calling it twice doubles the total unless it
	/// is reset first; only direct children count, e.g. 3 active of 5 adds 3.
	/// </summary>
	public void setBossGunCount()
	{

		for(int i=0;i<gameObject.transform.childCount;i++)
		{

            BossGunCount += (gameObject.transform.GetChild(i).gameObject.activeSelf) ? 1 : 0;

		}
		
	}

	public void customSetActive(Cannon mGun, bool flag)
	{
		mGun.gameObject.SetActive (flag);
	}

    public void customSetActive(Cannon[] mGun, bool flag)
    {
        foreach (Cannon gun in mGun)
		{
			gun.gameObject.SetActive (flag);
        }
    }

    /// <summary>
    /// end is exclusive: start 2, end 4 touches only mGun[2] and mGun[3].
    /// </summary>
    public void customSetActive(Cannon[] mGun,int start, int end, bool flag)
    {
		for (int i = start; i < end; i++)
		{
			mGun[i].gameObject.SetActive(flag);
		}
    }

	public void customSetActive(GameObject[] mGun, bool flag)
	{
		foreach (GameObject gun in mGun)
		{
			gun.SetActive(flag);
		}
    }

	/// <summary>
	/// Returns whether the gun is active; inactive guns are left alone. triggerOn runs only if the
	/// trigger is off, but triggerOff runs unconditionally.
	/// </summary>
	public bool setGunTrigger(Cannon mGun, bool isOn)
	{
		if (mGun.gameObject.activeSelf)
		{

			if (isOn)
			{
				if (mGun.isTriggerOn == false)
				{
					mGun.triggerOn();
				}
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
	/// Same as the Cannon overload, fetching the Cannon component on each use.
	/// </summary>
	public bool setGunTrigger(GameObject mGun, bool isOn)
	{
		if (mGun.activeSelf)
		{
			
			if (isOn)
			{
				if (mGun.GetComponent<Cannon>().isTriggerOn == false)
				{
					mGun.GetComponent<Cannon>().triggerOn();
				}
			}
			else
			{
				mGun.GetComponent<Cannon>().triggerOff();
				
			}
			
			return true;
		}
		
		return false;
		
	}
	/// <summary>
	/// Inactive guns are skipped and nothing reports which ones were changed.
	/// </summary>
	public void setGunTrigger(Cannon[] mGun, bool isOn)
	{
		foreach (Cannon gun in mGun)
		{
			
			if (gun.gameObject.activeSelf)
			{
				if(isOn)
				{
					if(gun.isTriggerOn == false){
						gun.triggerOn();
					}
				}else{
					
					gun.triggerOff();
				}
			}
		}
	}

	public void onLevelComplete()
	{		
		GameObject.FindGameObjectWithTag ("Player").GetComponent<PlayerLevelEndingAnimation> ().playAnimation (this);
	}


    public void playBlast()
    {
		if (deathAnimation != null)
		{
			Constant.getSoundManager().playSound(Constant.Sounds.BOSSEXPLODE);
			tk2dSpriteAnimator death =  getDeathAnimation();//get from pool

			// Plain assignment replaces whatever handler a reused pooled animator still carried.
			death.AnimationEventTriggered = HandleAnimationEvent;
			death.PlayFrom(0f);

		}
    }
	/// <summary>
	/// The bool is never read; this variant's handler hides only the explosion and leaves the boss
	/// active.
	/// </summary>
	public void playBlast(bool test)
	{
		if (deathAnimation != null)
		{
			Constant.getSoundManager().playSound(Constant.Sounds.BOSSEXPLODE);
			tk2dSpriteAnimator death =  getDeathAnimation();//get from pool
			
			death.AnimationEventTriggered =  HandleAnimationEvent2;
			death.PlayFrom(0f);
			
		}
	}
	public tk2dSpriteAnimator getDeathAnimation()
	{
		return ObjectPool.Spawn(deathAnimation, gameObject.transform.position + blastOffset);//object pool
	}
	/// <summary>
	/// Only the frame whose event text is "AnimationEnded" acts; other frames return without
	/// effect.
	/// </summary>
	private void HandleAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
	{
		tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
		if(frame.eventInfo.Equals("AnimationEnded"))
		{			
			animator.gameObject.SetActive(false);

			gameObject.SetActive(false);
		}
	}

    private void HandleAnimationEvent2(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
    {
        tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
        if (frame.eventInfo.Equals("AnimationEnded"))
        {
			animator.gameObject.SetActive(false);
        }
    }


    public void showLevelCompleteDialoge()
    {
        Root.isWon = true;
        Root.showLevelFailCompleteScreen();
       
    }
	
}
