/*
 * Fires pooled bullets in one of several patterns on a self-rescheduling timer. triggerOn queues
 * Fire with Invoke; Fire dispatches on mBulletPattern and then queues itself again after
 * rateOfFire for as long as isTriggerOn stays true. Bullets come from getBullet, which applies
 * PositionOffSet, sprite, damage and scale; cluster shells come from getClusterBullet instead.
 * Spiral and wave keep state between shots by rewriting angleOfFire, and wave also counts shots to
 * reverse its turn. upgrade and applyFirePattern rewrite the same public fields Fire reads, so
 * their changes apply from the next shot.
 */
using UnityEngine;

public class Cannon : MonoBehaviour {

	public PlayerBullet bulletPrefab;
	public ClusterBullet clusterPrefab;
	public Constant.Bullet_Pattern mBulletPattern = Constant.Bullet_Pattern.FOLLOW;

	public bool isTriggerOn;

	public bool isFiredByPlayer = true;
	public float rateOfFire = 0.25f;
	public float angleOfFire = 90;
	public int numberOfBullets = 2;
	public float bulletSpeed = 10;
	public float spiralOrWaveRotationSpeed = 10;
	public int waveMagnitude = 10; //The amount of bullets to fire before inverting
	public float startDelay = 1;
	public float followShotTolerance = 2;
	public float clusterExplosionTime = 1;
	public int clusterItemCount = 6;
	public float clusterItemSpeed = 5;
	public Constant.BulletSprite BulletSprite;
	public float BulletScale = 1;
	public Constant.Sounds FireSound = Constant.Sounds.FIRE1;

	private PlayerBullet clusterInstance;


	public bool isPlayerBullet;
	private bool isFiringLaser;
	public PlayerBullet laserInstace;
	public Vector3 PositionOffSet;
	private GameObject LaserObject;

	//wave only
	private float waveOffset = 1;
	/// <summary>
	/// Shots fired since the wave last reversed direction; waveFire resets it to 0 once it passes
	/// waveMagnitude.
	/// </summary>
	private int waveCurrentCount;
	/// <summary>
	/// Bullet-count step, from 1 up to bulletCountUpgradeMax. upgrade divides by it, and
	/// applyFirePattern multiplies its base counts by it, so count upgrades survive a pattern
	/// change.
	/// </summary>
	private int bulletCountUpgradeMultiplier = 1;
	private int bulletCountUpgradeMax = 3;

	// Use this for initialization
	void Start () {
		// Invoke only schedules Fire, so the pool created below exists before the first shot.
		if (isTriggerOn) {
			triggerOn();
		}

		ObjectPool.CreatePool<PlayerBullet>(bulletPrefab);
	}

	public void triggerOn() {
		isTriggerOn = true;
		// A Fire still pending, even one left by triggerOff, carries on the one chain.
		if (!IsInvoking("Fire")) {
			Invoke("Fire", startDelay);
		}
	}
	
	/// <summary>
	/// Only clears the flag: a Fire already queued still runs and shoots once, then sees the flag
	/// off and queues no further call.
	/// </summary>
	public void triggerOff() {
		isTriggerOn = false;
	}

	private void Fire() {
		// Returning here also skips the rescheduling at the end, so an inactive cannon's chain
		// stops until triggerOn is called again.
		if (!gameObject.activeSelf) {
			return;
		}

		switch (mBulletPattern) {
			case Constant.Bullet_Pattern.STRAIGHT:
				straightFire();
				break;
			case Constant.Bullet_Pattern.CIRCULAR:
				circularFire();
				break;
			case Constant.Bullet_Pattern.FOLLOW:
				followFire();
				break;
			case Constant.Bullet_Pattern.SPIRAL:
				spiralFire();
				break;
			case Constant.Bullet_Pattern.WAVE:
				waveFire();
				break;
			case Constant.Bullet_Pattern.CLUSTER:
				startClusterFire();
				break;
			case Constant.Bullet_Pattern.LASER:
				fireLaser();
				break;
			default: 
				break;

		}
		// rateOfFire is read at each shot, so upgrades to it apply from the next interval.
		if (isTriggerOn) {
			Invoke("Fire", rateOfFire);
		}
	}

	private void fireLaser() {
		// The first laser call spawns one bullet and keeps it; later calls only move, turn and
		// show or hide that same instance.
		if (!isFiringLaser) {
			Vector3 newPosVector = gameObject.transform.position;
			
			laserInstace = getBullet(newPosVector);
			laserInstace.isLaser = true;
			LaserObject = laserInstace.gameObject;
			//Check if boss then assign gameobject
			BossScript boss = gameObject.transform.parent.GetComponent<BossScript>();
			if (boss != null) {
				boss.Laser = laserInstace.gameObject;
			}
			laserInstace.GetComponent<tk2dSprite>().scale = new Vector3(1,1,1);
			laserInstace.setAngleAndShootLaser(0);
			
			isFiringLaser = true;
		} else {
			// Placed 5 units left of the cannon plus PositionOffSet, at z -15, as a local
			// position.
			Vector3 newPosVector = new Vector3(gameObject.transform.position.x - 5 + PositionOffSet.x, gameObject.transform.position.y + PositionOffSet.y, -15);
			
			// Non-player lasers are mirrored on y.
			laserInstace.transform.localScale = new Vector3(1, isPlayerBullet ? 1 : -1, 1);
			

			laserInstace.transform.localPosition = newPosVector;
			laserInstace.transform.localEulerAngles = gameObject.transform.localEulerAngles;

			// After triggerOff, the queued Fire still reaches here once and hides the laser.
			laserInstace.gameObject.SetActive(isTriggerOn);
		}
	}

	private void straightFire() {
		// Bullets sit in a row along x, 15 units apart, all flying at angleOfFire; counts 1 to 5
		// are centred, e.g. 4 gives offsets +7.5, +22.5, -7.5, -22.5.
		float spaceBetweenBullets = 15f;
		Vector3 newPosVector = gameObject.transform.position;
		if (numberOfBullets == 1) {
			PlayerBullet item = getBullet(newPosVector);
			item.setAngleAndShoot(bulletSpeed, angleOfFire);
		} else if (numberOfBullets == 2) {
			newPosVector.x += spaceBetweenBullets / 2;
			PlayerBullet item = getBullet(newPosVector);
			item.setAngleAndShoot(bulletSpeed, angleOfFire);

			newPosVector = gameObject.transform.position;
			newPosVector.x -= spaceBetweenBullets / 2;
			item = getBullet(newPosVector);
			item.setAngleAndShoot(bulletSpeed, angleOfFire);
		} else if (numberOfBullets == 3) {
			PlayerBullet item = getBullet(newPosVector);
			item.setAngleAndShoot(bulletSpeed, angleOfFire);

			newPosVector.x += spaceBetweenBullets;
			item = getBullet(newPosVector);
			item.setAngleAndShoot(bulletSpeed, angleOfFire);
			
			newPosVector = gameObject.transform.position;
			newPosVector.x -= spaceBetweenBullets;
			item = getBullet(newPosVector);
			item.setAngleAndShoot(bulletSpeed, angleOfFire);
		} else if (numberOfBullets == 4) {
			newPosVector.x += spaceBetweenBullets/2;
			PlayerBullet item = getBullet(newPosVector);
			item.setAngleAndShoot(bulletSpeed, angleOfFire);
			
			newPosVector.x += spaceBetweenBullets;

			item = getBullet(newPosVector);
			item.setAngleAndShoot(bulletSpeed, angleOfFire);
			
			newPosVector = gameObject.transform.position;
			newPosVector.x -= spaceBetweenBullets/2;
			item = getBullet(newPosVector);
			item.setAngleAndShoot(bulletSpeed, angleOfFire);
			
			newPosVector.x -= spaceBetweenBullets;
			item = getBullet(newPosVector);
			item.setAngleAndShoot(bulletSpeed, angleOfFire);
		} else if (numberOfBullets == 5) {
			Vector3 position = gameObject.transform.position;
			PlayerBullet item = getBullet(position);
			item.setAngleAndShoot(bulletSpeed, angleOfFire);
			
			position.x += spaceBetweenBullets;
			item = getBullet(position);
			item.setAngleAndShoot(bulletSpeed, angleOfFire);
			
			position.x += spaceBetweenBullets;
			item = getBullet(position);
			item.setAngleAndShoot(bulletSpeed, angleOfFire);
			
			position = gameObject.transform.position;
			position.x -= spaceBetweenBullets;
			item = getBullet(position);
			item.setAngleAndShoot(bulletSpeed, angleOfFire);

			position.x -= spaceBetweenBullets;
			item = getBullet(position);
			item.setAngleAndShoot(bulletSpeed, angleOfFire);
		} else {
			// Six or more: n/2 bullets at 0, +15, +30 and so on, then the remaining n - n/2 at
			// -15, -30 and so on. With 7, that is 3 at 0, +15, +30 and 4 from -15 to -60. A count
			// of 0 or less fires nothing.
			for (int positiveIndex = 0; positiveIndex < numberOfBullets/2; positiveIndex++) {
				PlayerBullet item = getBullet(newPosVector);
				item.setAngleAndShoot(bulletSpeed, angleOfFire);
				newPosVector.x += spaceBetweenBullets;	
			}

			newPosVector = gameObject.transform.position;
			for (int negativeIndex = numberOfBullets/2; negativeIndex <= (numberOfBullets-1); negativeIndex++ ) {
				newPosVector.x -= spaceBetweenBullets;
				PlayerBullet item = getBullet(newPosVector);
				item.setAngleAndShoot(bulletSpeed, angleOfFire);
			}
		}
	}

	private void spiralFire() {
		// Each shot turns the whole fan by spiralOrWaveRotationSpeed: with 3 bullets, angleOfFire
		// 90 and speed 10, the shot goes out at 100, 220 and 340 degrees.
		angleOfFire = ( angleOfFire + spiralOrWaveRotationSpeed ) % 360;
		float bulletCount = numberOfBullets;
		float angleDiff = 360f/bulletCount;
		
		for (int positiveIndex = 0; positiveIndex < bulletCount; positiveIndex++) {
			PlayerBullet item = getBullet(gameObject.transform.position);
			item.setAngleAndShoot(bulletSpeed, positiveIndex*angleDiff + angleOfFire);
		}
	}

	private void waveFire() {
		// waveOffset makes the turn alternate direction; C# % keeps the sign, so the angle may go
		// negative.
		angleOfFire = ( angleOfFire + (spiralOrWaveRotationSpeed * waveOffset) ) % 360;
		
		float spaceBetweenBullets = 15f;
		
		// With one bullet, the first loop runs zero times and the second once, so spacing 0 keeps
		// that bullet at the cannon instead of 15 units left.
		if (numberOfBullets == 1) {
			spaceBetweenBullets = 0;
		} else {
			spaceBetweenBullets = 15;
		}
		
		
		Vector3 newPosVector = gameObject.transform.position;
		for (int positiveIndex = 0; positiveIndex < numberOfBullets/2; positiveIndex++) {
			PlayerBullet item = getBullet(newPosVector);
			item.setAngleAndShoot(bulletSpeed, angleOfFire); //swiggle wiggle wooble
			newPosVector.x += spaceBetweenBullets;
			
		}
		
		newPosVector = gameObject.transform.position;
		for (int negativeIndex = numberOfBullets/2; negativeIndex <= (numberOfBullets-1); negativeIndex++ ) {
			newPosVector.x -= spaceBetweenBullets;
			PlayerBullet item = getBullet(newPosVector);
			item.setAngleAndShoot(bulletSpeed, angleOfFire); //swiggle wiggle wooble
		}
		
		// Pre-increment: with waveMagnitude 10, the direction flips on the 11th shot, so each
		// sweep is 11 shots.
		if (++waveCurrentCount > waveMagnitude) {
			waveCurrentCount = 0;
			waveOffset = waveOffset * -1;	
		}
		
	}

	private void circularFire() {
		float bulletCount = numberOfBullets;
		// Evenly spaced from 0 degrees, e.g. 10 bullets at 36-degree steps; with 0 bullets the
		// loop never runs.
		float angleDiff = 360f/bulletCount;
		
		for (int positiveIndex = 0; positiveIndex < bulletCount; positiveIndex++) {
			PlayerBullet item = getBullet(gameObject.transform.position);
			item.setAngleAndShoot(bulletSpeed, positiveIndex*angleDiff);
		}
	}

	private void followFire() {
		GameObject target ;
		if (isFiredByPlayer) {
			// Player shots aim at the first object tagged enemy, then at a BossPart. target stays
			// null when neither exists.
			target = GameObject.FindGameObjectWithTag("enemy");
			if (target == null) {
				target = GameObject.FindGameObjectWithTag("BossPart");
			}
			
		} else {
			target = GameObject.FindGameObjectWithTag("Player");
		}
		PlayerBullet item = getBullet (gameObject.transform.position);
		item.startFollowShot (target, bulletSpeed, followShotTolerance);
	}

	private void straightDoubleFire() {
		Vector3 newPosVector = gameObject.transform.position;
		PlayerBullet item = getBullet (new Vector3(newPosVector.x-10, newPosVector.y, newPosVector.z));
		item.setAngleAndShoot(bulletSpeed, angleOfFire);

		item = getBullet (new Vector3(newPosVector.x+5, newPosVector.y, newPosVector.z));
		item.setAngleAndShoot(bulletSpeed, angleOfFire);
	}

	private void startClusterFire() {
		Vector3 posVect = gameObject.transform.position;
		ClusterBullet item = getClusterBullet(posVect);

		Vector3 euler = item.transform.eulerAngles;
		// Player cluster shots are turned 180 degrees about z, flipping the local y axis
		// ClusterBullet moves along, so player and enemy shells travel opposite ways.
		item.transform.eulerAngles = new Vector3(euler.x,euler.y,isFiredByPlayer ? 180 : 0);

		ClusterDTO pDTO = new ClusterDTO(clusterExplosionTime, -bulletSpeed, clusterItemSpeed, clusterItemCount);

		item.setAngleAndShoot(pDTO);
	}
	

	
	private PlayerBullet getBullet(Vector3 posVect) {
		// Every spawn is shifted by PositionOffSet, and 100 is subtracted from z.
		posVect += new Vector3(PositionOffSet.x, PositionOffSet.y, -100);
		PlayerBullet item = ObjectPool.Spawn<PlayerBullet>(bulletPrefab, posVect);
		item.SpriteId = Constant.getBulletSpriteId (BulletSprite);
		item.isPlayerBullet = isPlayerBullet;
		
		// Damage comes from the stored upgrade level; enemy bullets deal half of it.
		if ( isPlayerBullet ) {
			item.DAMAGE = PreferenceManager.getUpgradedAttack();
		} else {
			item.DAMAGE = PreferenceManager.getUpgradedAttack()/2f;
		}
		
		item.transform.localScale = new Vector3(BulletScale, BulletScale, BulletScale);
		// The sound plays per bullet spawned, so a five-bullet straight shot plays it five times.
		if ( isPlayerBullet ) {
			Constant.getSoundManager().playSound(Constant.Sounds.FIRE2);	
		}
		
		return item;
	}

	private ClusterBullet getClusterBullet(Vector3 posVect) {

		// Cluster shells skip the PositionOffSet, z shift, sprite and damage that getBullet
		// applies.
		ClusterBullet item = ObjectPool.Spawn<ClusterBullet>(clusterPrefab, posVect);
		item.isPlayerBullet = isPlayerBullet;

		item.transform.localScale = new Vector3(BulletScale, BulletScale, BulletScale);
		return item;
	}

	public void upgrade(DTO.Pickup mUpgrade) {
		switch ( mUpgrade.mType ) {
		case Constant.PICK_UP.BULLET_COUNT:
			// Rescales the current count from the old step to the next: 2 bullets at step 1 become
			// 2/1*2 = 4, then 4/2*3 = 6. After that, step 3 is the maximum and further pickups are
			// ignored. Integer division drops remainders, e.g. 3 at step 2 gives 3/2*3 = 3.
			if ( bulletCountUpgradeMultiplier < bulletCountUpgradeMax ) {
				numberOfBullets = (numberOfBullets/bulletCountUpgradeMultiplier)*(++bulletCountUpgradeMultiplier);	
			}
			break;
		case Constant.PICK_UP.BULLET_SPEED:
			bulletSpeed *= mUpgrade.mValue;
			break;
		case Constant.PICK_UP.FIRE_PATTERN:
			applyFirePattern((Constant.Bullet_Pattern)mUpgrade.mValue);
			break;
		case Constant.PICK_UP.RATE_OF_FIRE:
			// mValue acts as a speed factor: 2 halves the interval between shots.
			rateOfFire /= mUpgrade.mValue;
			break;
		case Constant.PICK_UP.WAVE_MAGNITUDE:
			waveMagnitude = mUpgrade.mValue;
			break;
		}
	}

	public void applyFirePattern(Constant.Bullet_Pattern mPattern) {
		mBulletPattern = mPattern;

		// Each pattern resets the count to its base times the step and sets a fixed rateOfFire,
		// replacing any earlier RATE_OF_FIRE upgrade; bulletSpeed is kept.
		switch ( mBulletPattern ) {
		case Constant.Bullet_Pattern.STRAIGHT:
			numberOfBullets = 2 * bulletCountUpgradeMultiplier;
			angleOfFire = 90;
			rateOfFire = 1;
			break;
		case Constant.Bullet_Pattern.CIRCULAR:
			numberOfBullets = 10 * bulletCountUpgradeMultiplier;
			rateOfFire = 1;
			break;
		case Constant.Bullet_Pattern.FOLLOW:
			numberOfBullets = 1;
			rateOfFire = 1;
			break;
		case Constant.Bullet_Pattern.SPIRAL:
			numberOfBullets = 3 * bulletCountUpgradeMultiplier;
			rateOfFire = 0.2f;
			break;
		case Constant.Bullet_Pattern.WAVE:
			numberOfBullets = 2 * bulletCountUpgradeMultiplier;
			angleOfFire = 75;
			rateOfFire = 0.2f;
			break;
		// CLUSTER and LASER keep the current count and rate and only change the pattern.
		case Constant.Bullet_Pattern.CLUSTER:
			break;
		}
	}

	public GameObject getLaserObject() {
		// Null until the first laser shot.
		return LaserObject;
	}
	void OnDestroy() {
		// Clearing the flag keeps a still-queued Fire from queuing another.
		triggerOff();
	}
}
