/*
 * Fires pairs of pooled SecondryEmo projectiles, one parented to each cannon, on a repeating
 * timer. The triggerOn overload that takes a bullet id fetches the projectile template from the
 * BulletFactory, records its pattern and schedules the first Fire. The overload without arguments
 * reuses the template already stored in Emo. Fire schedules itself again every 0.1 s while
 * isTriggerOn holds, and triggerOff only clears that flag.
 */
using UnityEngine;

public class CannonSecondryEmo : MonoBehaviour {
	
	
	public Constant.Bullet_Pattern mBulletPattern = Constant.Bullet_Pattern.FOLLOW;
	public SecondryEmo Emo;
	private BulletFactory mFactory;
	
	public GameObject leftCannon;
	public GameObject RightCannon;	
	public bool isTriggerOn;

	
	void Start() {
		mFactory =  GameObject.FindGameObjectWithTag(Constant.TAGS.BULLET_FACTORY).GetComponent<BulletFactory>();
	}
	
	
	public void triggerOn(Constant.Bullet_Pattern pBulletPattern, int pPlayerBulletId) {
		// The factory is looked up again here, so this call works even if it comes before Start
		// has run.
		mFactory =  GameObject.FindGameObjectWithTag(Constant.TAGS.BULLET_FACTORY).GetComponent<BulletFactory>();
		Emo = mFactory.getSecondryEmo(pPlayerBulletId);
		mBulletPattern = Emo.MetaInfo.pattern;
		isTriggerOn = true;
		// The first volley comes after 1 s. Fire then repeats itself every 0.1 s while isTriggerOn
		// stays true; a Fire still pending keeps that one chain going.
		if (!IsInvoking("Fire")) {
			Invoke("Fire", 1f);
		}
	}

	public void triggerOn() {
		isTriggerOn = true;
		if (!IsInvoking("Fire")) {
			Invoke ("Fire", 1f);
		}
	}
	
	
	/// <summary>
	/// Any Fire already scheduled still runs once more, firing one last volley, and only then stops
	/// rescheduling.
	/// </summary>
	public void triggerOff() {
		isTriggerOn = false;
	}
	
	
	/**
	 * FIRING REGION
	 * *
     */
	
	void Fire() {
		// Both copies spawn at the parent's local position and are then reparented, one under each
		// cannon, before fire is called on each.
		SecondryEmo emoLeft = ObjectPool.Spawn(Emo, gameObject.transform.parent.localPosition);
		emoLeft.transform.parent = leftCannon.transform;
		emoLeft.fire();
		SecondryEmo emoRight = ObjectPool.Spawn(Emo, gameObject.transform.parent.localPosition);
		emoRight.transform.parent = RightCannon.transform;
		emoRight.fire();
		if(isTriggerOn) {
			Invoke ("Fire", 0.1f);
		}
	}
	
	private void straightFire() {
		SecondryEmo emoToBeFired = ObjectPool.Spawn(Emo, gameObject.transform.parent.localPosition);
		emoToBeFired.setAngleAndShoot(10f,90);
	}
	
	private void circularFire() {
		// 20 shots 18° apart, from 0° to 342°.
		float shotCount = 20f;
		float angleStep = 360f/shotCount;
		for(int i=0;i<shotCount;i++) {
			SecondryEmo emoToBeFired = ObjectPool.Spawn(Emo, gameObject.transform.parent.localPosition);
			emoToBeFired.setAngleAndShoot(20f,i*angleStep);
		}
	}
	
	private void followFire() {
		GameObject enemy = GameObject.FindGameObjectWithTag("enemy");
		SecondryEmo emoToBeFired = ObjectPool.Spawn(Emo, gameObject.transform.parent.localPosition);
		emoToBeFired.startFollowShot(enemy);
	}
	
	
	private void straightDoubleFire() {
		Vector3 localPosition = gameObject.transform.parent.localPosition;
		// The two shots sit 10 units left and 5 units right of the parent's x, and both get the
		// same arguments as straightFire.
		SecondryEmo emoToBeFired = ObjectPool.Spawn(Emo, new Vector3(localPosition.x - 10, localPosition.y, localPosition.z));
		emoToBeFired.setAngleAndShoot(10f, 90);
		emoToBeFired = ObjectPool.Spawn(Emo, new Vector3(localPosition.x + 5, localPosition.y, localPosition.z));
		emoToBeFired.setAngleAndShoot(10f,90);
	}
	
}
