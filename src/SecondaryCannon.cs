/*
 * Fires the player's secondary weapon on a repeating timer and takes its projectiles from an
 * object pool. Start copies the chosen weapon type from Constant.secondaryWeaponType and
 * overwrites speed, tracking tolerance and fire interval for that type. triggerOn schedules Fire,
 * which plays a sound, launches one volley through straightFire or followFire, and schedules
 * itself again while isTriggerOn holds. Every volley method gets its projectiles from getBullet,
 * which adds the position offset, swaps in rocket prefabs, and sets damage, sprite, animation and
 * scale for the weapon type. upgrade changes bullet count, speed, interval and wave size when a
 * pickup is collected.
 */
using UnityEngine;

public class SecondaryCannon : MonoBehaviour {
    public PlayerBullet bulletPrefab;
    public PlayerBullet Rocket1Prefab;
    public PlayerBullet Rocket2Prefab;
    public ClusterBullet clusterPrefab;
    /// <summary>
    /// Stays None until Start copies Constant.secondaryWeaponType. Fire and getBullet both branch
    /// on it, and Fire launches nothing for a type without a case.
    /// </summary>
    public Constant.Player_Secondary_Weapon_Type mWeaponType = Constant.Player_Secondary_Weapon_Type.None;
    public bool isTriggerOn = false;
    public Constant.BulletSprite BulletSprite;
    private PlayerBullet clusterInstance;
    public bool isPlayerBullet = false;
    /// <summary>
    /// Set by the first fireLaser call, so later calls move the one laser instead of spawning
    /// another.
    /// </summary>
    private bool isFiringLaser = false;
    public PlayerBullet laserInstace;
    public Vector3 PositionOffSet = new Vector3(0, 0, 0);
    public tk2dSpriteAnimation animLibrary;
    /// <summary>
    /// Returned by getLaserObject and stays null until fireLaser has run once.
    /// </summary>
    private GameObject LaserObject;

    public bool isFiredByPlayer = true;

    public float rateOfFire = 0.25f;
    public float angleOfFire = 90;
    public int numberOfBullets = 2;
    public float bulletSpeed = 10;
    public float spiralOrWaveRotationSpeed = 10;
    public int waveMagnitude = 10;
    public float startDelay = 1.0f;
    public float followShotTolerance = 2.0f;
    public float clusterExplosionTime = 1.0f;
    public int clusterItemCount = 6;
    public float clusterItemSpeed = 5;
    /// <summary>
    /// Current bullet-count step. upgrade divides numberOfBullets by it, multiplies by the next
    /// step, and stops once the step reaches bulletCountUpgradeMax.
    /// </summary>
    private int bulletCountUpgradeMultiplier = 1;
    private int bulletCountUpgradeMax = 3;
    public float BulletScale = 1;
	/// <summary>
	/// Either 1 or -1. waveFire multiplies the rotation speed by it and flips its sign to reverse
	/// the sweep.
	/// </summary>
	private float waveOffset = 1;
	
	// Use this for initialization
	void Start () {
        // triggerOn runs here before mWeaponType and the per-type stats are set. This works
        // because Fire is only invoked after startDelay, and by then Start has finished.
        if (isTriggerOn && Constant.secondaryWeaponType != Constant.Player_Secondary_Weapon_Type.None) {
            triggerOn();
        }
        mWeaponType = Constant.secondaryWeaponType;
        // The plain prefab gets a pool for every weapon type, because getBullet always spawns from
        // it first.
        ObjectPool.CreatePool<PlayerBullet>(bulletPrefab);
        // These values replace whatever the inspector set. Lazer keeps its followShotTolerance,
        // and None or any unlisted type keeps every inspector value.
        switch (mWeaponType) {
            case Constant.Player_Secondary_Weapon_Type.Rocket1: {
                bulletSpeed = 12.0f;
                followShotTolerance = 0.0f;
                rateOfFire = 0.5f;
            }
                break;
            case Constant.Player_Secondary_Weapon_Type.Rocket2: {
                bulletSpeed = 12.0f;
                followShotTolerance = 0.0f;
                rateOfFire = 0.5f;
            }
                break;
           
            case Constant.Player_Secondary_Weapon_Type.TrackerGun: {
                bulletSpeed = 7.0f;
                followShotTolerance = 0.0f;
                rateOfFire = 0.15f;
            }
                break;
            case Constant.Player_Secondary_Weapon_Type.Lazer: {
                bulletSpeed = 20.0f;
                rateOfFire = 0.2f;
            }
                break;
            case Constant.Player_Secondary_Weapon_Type.LazerTracker: {
                bulletSpeed = 30.0f;
                followShotTolerance = 0.0f;
                rateOfFire = 0.4f;
            }
                break;
        }

    }


    public void triggerOn() {
        isTriggerOn = true;
        // Each call starts its own Fire chain, so a second call while a chain is running adds a
        // second one.
        Invoke("Fire", startDelay);
    }

    public void triggerOff() {
        // A Fire call that is already scheduled still runs once. It then sees the cleared flag and
        // does not schedule itself again.
        isTriggerOn = false;
    }

    /// <summary>
    /// Fires one volley per call. rateOfFire is read when the next call is scheduled, so an upgrade
    /// takes effect from the following shot.
    /// </summary>
    void Fire() {
        switch(mWeaponType) {
            // MISSILES
            case Constant.Player_Secondary_Weapon_Type.Rocket1: {
                Constant.getSoundManager().playSound(Constant.Sounds.FIRE3);
                straightFire();
                break;
            }
            case Constant.Player_Secondary_Weapon_Type.Rocket2: {
                Constant.getSoundManager().playSound(Constant.Sounds.FIRE3);
                straightFire();
                break;
            }

            // TRACKERS
            case Constant.Player_Secondary_Weapon_Type.TrackerGun: {
                Constant.getSoundManager().playSound(Constant.Sounds.FIRE1);
                followFire();
                break;
            }
            case Constant.Player_Secondary_Weapon_Type.LazerTracker: {
                Constant.getSoundManager().playSound(Constant.Sounds.FIRELAZER);
                followFire();
                break;
            }
            // LAZERS
            case Constant.Player_Secondary_Weapon_Type.Lazer: {
                Constant.getSoundManager().playSound(Constant.Sounds.FIRELAZER);
                straightFire();
                break;
            }
            default: break;
        }

        if(isTriggerOn) {
            Invoke("Fire",rateOfFire);
        }
	}


    /// <summary>
    /// The first call spawns one laser bullet, marks it as a laser and gives it to the parent's
    /// BossScript, if there is one. Later calls move it 5 units left of this cannon plus
    /// PositionOffSet, take z from the parent's local position, flip it vertically for non-player
    /// bullets and keep it active only while the trigger is on. Needs a parent transform.
    /// </summary>
    void fireLaser() {
        if (!isFiringLaser) {
            Vector3 posVect = gameObject.transform.position;
            laserInstace = getBullet(posVect);
            laserInstace.isLaser = true;
            LaserObject = laserInstace.gameObject;
            BossScript mController = gameObject.transform.parent.GetComponent<BossScript>();
            if (mController != null) {
                mController.Laser = laserInstace.gameObject;
            }
                
            laserInstace.GetComponent<tk2dSprite>().scale = new Vector3(1, 1, 1);
            laserInstace.setAngleAndShootLaser(0);
            isFiringLaser = true;
        }
        else {
            Vector3 posVect = new Vector3(gameObject.transform.position.x - 5 + PositionOffSet.x, gameObject.transform.position.y + PositionOffSet.y, gameObject.transform.parent.localPosition.z);
            laserInstace.transform.localScale = new Vector3(1, isPlayerBullet ? 1 : -1, 1);
            laserInstace.transform.localPosition = posVect;
            laserInstace.transform.localEulerAngles = gameObject.transform.localEulerAngles;
            laserInstace.gameObject.SetActive(isTriggerOn);
        }
    }

    /// <summary>
    /// Spawns numberOfBullets projectiles in two halves at the same spot. Instead of a launch
    /// angle, each gets a SuciderMovementScript with speed 4 and tolerance 45.
    /// </summary>
    void FireRocket() {
        Vector3 posVect = gameObject.transform.position;
        for (var i = 0; i < numberOfBullets / 2; i++) {
            var mBullet1 = getBullet(posVect);
            var mSuicderScript = mBullet1.gameObject.AddComponent<SuciderMovementScript>();
            mSuicderScript.speed = 4;
            mSuicderScript.tolerance = 45;
        }
        posVect = gameObject.transform.position;
        for (var i = numberOfBullets / 2; i <= (numberOfBullets - 1); i++) {
            var mBullet2 = getBullet(posVect);
            var mSuicderScript = mBullet2.gameObject.AddComponent<SuciderMovementScript>();
            mSuicderScript.speed = 4;
            mSuicderScript.tolerance = 45;
        }
    }

    /// <summary>
    /// The two loops split numberOfBullets into halves (3 gives 1, then 2). Both halves use the
    /// same position and angle, so every bullet leaves along angleOfFire.
    /// </summary>
    void straightFire() {
        Vector3 posVect = gameObject.transform.position;
        for (var i = 0; i < numberOfBullets / 2; i++) {
            var mBullet1 = getBullet(posVect);
            mBullet1.setAngleAndShoot(bulletSpeed,  angleOfFire);
        }
        posVect = gameObject.transform.position;
        for (var i = numberOfBullets / 2; i <= (numberOfBullets - 1); i++) {
            var mBullet2 = getBullet(posVect);
            mBullet2.setAngleAndShoot(bulletSpeed,angleOfFire);
        }
    }

    void spiralFire() {
        // Turns the whole ring by spiralOrWaveRotationSpeed per call, wrapped at 360. Starting
        // from 90 with speed 10 and 4 bullets, the shots go at 100, 190, 280 and 370 degrees.
        angleOfFire = (angleOfFire + spiralOrWaveRotationSpeed) % 360;
        var numOfBullets = (float)numberOfBullets;
        // Float division, so 3 bullets are spaced 120 degrees apart.
        float partitionAngle = 360 / numOfBullets;
        for (var i = 0; i < numOfBullets; i++) {
            var mBullet = getBullet(gameObject.transform.position);
            mBullet.setAngleAndShoot(bulletSpeed, (i * partitionAngle) + angleOfFire);
        }


    }

    void waveFire() {
        // waveOffset sets the sweep direction. C# % keeps the sign, so the angle can become
        // negative once the sweep runs backwards.
        angleOfFire = (angleOfFire + spiralOrWaveRotationSpeed * waveOffset) % 360;
        Vector3 posVect = gameObject.transform.position;
        for (var i = 0; i < numberOfBullets / 2; i++) {
            var mBullet1 = getBullet(posVect);
            mBullet1.setAngleAndShoot(bulletSpeed, angleOfFire);
        }
        posVect = gameObject.transform.position;
        for (var i = numberOfBullets / 2; i <= (numberOfBullets - 1); i++) {
            var mBullet2 = getBullet(posVect);
            mBullet2.setAngleAndShoot(bulletSpeed, angleOfFire);
        }
		
		//increment the waveCurrentCount . if it is more than Wavemagnitude....reverse direction
        if(++waveCurrentCount >waveMagnitude) {
            waveCurrentCount = 0;
            waveOffset = waveOffset * -1;
        }
    }
    /// <summary>
    /// Volleys fired since the last direction change, used only by waveFire.
    /// </summary>
    int waveCurrentCount;

    void circularFire() {
        float numOfBullets = numberOfBullets;
        // Evenly spaced ring starting at 0 degrees and not rotated between calls, so 6 bullets go
        // at 0, 60 and so on up to 300.
        float partitionAngle = 360 / numOfBullets;
        for (var i = 0; i < numOfBullets; i++) {
            var mBullet = getBullet(gameObject.transform.position);
            mBullet.setAngleAndShoot(bulletSpeed, (i * partitionAngle));
        }

    }
    void followFire() {
        //pick a target and head towards it.
        //go towards Player by default
        GameObject target = null;
        if (isFiredByPlayer) {
            //get the the nearest enemy
            GameObject[] mObjectArr = GameObject.FindGameObjectsWithTag("enemy");
            // The first on-screen enemy is taken whatever its height. Later ones replace it only
            // if they are above this cannon and closer, so the result depends on array order.
            for (var i = 0; i < mObjectArr.Length; i++) {
                if (mObjectArr[i].transform.position.y < Constant.SCREEN_HEIGHT) { //onlytargets on screen
                    if (target == null) {
                        target = mObjectArr[i];
                    }
                    else {
                        if (mObjectArr[i].transform.position.y > transform.position.y) {
                            //only objects upwards
                            if (Vector3.Distance(transform.position, target.transform.position) > Vector3.Distance(transform.position, mObjectArr[i].transform.position)) {
                                //pick the nearer object
                                target = mObjectArr[i];
                            }
                        }
                    }
                }
                
            }
            //see if there is a boss
            if (target == null) {
                //get the the nearest boss part
                mObjectArr = GameObject.FindGameObjectsWithTag("BossPart");
                // Boss parts are considered only when no on-screen enemy was found, using the same
                // rule: take the first, then replace it with a nearer one above.
                for (var i = 0; i < mObjectArr.Length; i++) {
                    if (mObjectArr[i].transform.position.y < Constant.SCREEN_HEIGHT) { //only targets on screen                     
                        if (target == null) {
                            target = mObjectArr[i];
                        }
                        else {
                            if (mObjectArr[i].transform.position.y > transform.position.y) {
                                //only objects upwards                         
                                if (Vector3.Distance(transform.position, target.transform.position) > Vector3.Distance(transform.position, mObjectArr[i].transform.position)) {
                                    //pick the nearer object
                                    target = mObjectArr[i];
                                }
                            }
                        }
                    }
                }
            }
        }
        else {
            // Shots fired by enemies home on the object tagged Player.
            target = GameObject.FindGameObjectWithTag("Player");
        }
        // target stays null when nothing qualifies and is passed on unchanged.
        var bullet = getBullet(gameObject.transform.position);
        bullet.startFollowShot(target, bulletSpeed, followShotTolerance);
    }

    /// <summary>
    /// Two bullets side by side, 10 units left and 5 units right of the cannon, before getBullet
    /// adds PositionOffSet.
    /// </summary>
    void straightDoubleFire() {
        Vector3 posVect = gameObject.transform.position;
        var mBullet1 = getBullet(new Vector3(posVect.x - 10, posVect.y, posVect.z));
        mBullet1.setAngleAndShoot(bulletSpeed, angleOfFire);
        mBullet1 = getBullet(new Vector3(posVect.x + 5, posVect.y, posVect.z));
        mBullet1.setAngleAndShoot(bulletSpeed, angleOfFire);
    }

    void startClusterFire() {
        Vector3 posVect = gameObject.transform.position;
        var mBullet = getClusterBullet(posVect);
        Vector3 mEuler = mBullet.transform.eulerAngles;
        // Rotated to 180 degrees around z for the player and 0 for enemies.
        mBullet.transform.eulerAngles = new Vector3(mEuler.x, mEuler.y, isFiredByPlayer ? 180 : 0);//if pplayer bullet then target enemy
        // The speed is passed negated, while the item speed and count go in unchanged.
        ClusterDTO mCluster = new ClusterDTO(clusterExplosionTime, -bulletSpeed, clusterItemSpeed, clusterItemCount);
        mBullet.setAngleAndShoot(mCluster);
    }

    private PlayerBullet getBullet(Vector3 posVect) {
        posVect += PositionOffSet;
        PlayerBullet mBullet = ObjectPool.Spawn(bulletPrefab, posVect);
        
        switch (mWeaponType) {
            case Constant.Player_Secondary_Weapon_Type.Rocket1: {
                // Rockets send the plain bullet straight back to the pool and spawn from their own
                // prefab, so the first spawn is discarded for them.
                mBullet.Recycle();
                mBullet = ObjectPool.Spawn(Rocket1Prefab, posVect);
                mBullet.isRocket = true;
                mBullet.DAMAGE = Constant.Rocket1_Damage;
                break;

            }
            case Constant.Player_Secondary_Weapon_Type.Rocket2: {
                mBullet.Recycle();
                mBullet = ObjectPool.Spawn(Rocket2Prefab, posVect);
                mBullet.isRocket = true;
                mBullet.DAMAGE = Constant.Rocket2_Damage;
                break;
            }
            case Constant.Player_Secondary_Weapon_Type.TrackerGun: {
                // Pooled bullets come back with the animator they were given before.
                var anim = mBullet.GetComponent<tk2dSpriteAnimator>();
                if (anim == null) {
                    anim = mBullet.gameObject.AddComponent<tk2dSpriteAnimator>();
                }
                // The library is set on every spawn so the "TrackerFire" clip is looked up in this
                // cannon's animLibrary.
                anim.Library = animLibrary;
                anim.Play("TrackerFire");
                mBullet.DAMAGE = Constant.TrackerGun_Damage;
                break;
            }
		
            case Constant.Player_Secondary_Weapon_Type.Lazer: {
                mBullet.SpriteName = mWeaponType.ToString();//the enum is same as the name
                mBullet.isSecondaryLazer = true;
                mBullet.DAMAGE = Constant.Lazer_Damage;
                break;
            }
            case Constant.Player_Secondary_Weapon_Type.LazerTracker: {
                mBullet.SpriteName = mWeaponType.ToString();//the enum is same as the name
                mBullet.isSecondaryLazer = true;
                mBullet.DAMAGE = Constant.LazerTracker_Damage;
                break;
            }
            default: break;
        }
        // Applied after the switch, so rockets also get the owner flag and the scale.
        mBullet.isPlayerBullet = isPlayerBullet;
        mBullet.transform.localScale = new Vector3(BulletScale, BulletScale, BulletScale);
        return mBullet;
    }
    private ClusterBullet getClusterBullet(Vector3 posVect) {
        ClusterBullet mBullet = ObjectPool.Spawn(clusterPrefab, posVect);
        mBullet.isPlayerBullet = isPlayerBullet;
        mBullet.transform.localScale = new Vector3(BulletScale, BulletScale, BulletScale);
        return mBullet;
    }

    public void upgrade(DTO.Pickup mUpgrade) {
        switch (mUpgrade.mType) {
            case Constant.PICK_UP.BULLET_COUNT:
                //increase bullet count by factor of 2 untill max
                if (bulletCountUpgradeMultiplier < bulletCountUpgradeMax) {
                    // The left operand is evaluated first, so the division uses the old step
                    // before the increment. Starting from 2 bullets, the count goes to 4 at step
                    // 2, then 6 at step 3, and the cap stops any further growth.
                    numberOfBullets = (numberOfBullets / bulletCountUpgradeMultiplier) * (++bulletCountUpgradeMultiplier);
                }
                break;
            case Constant.PICK_UP.BULLET_SPEED:
                // increase bullet speed
                bulletSpeed *= mUpgrade.mValue;
                break;
            case Constant.PICK_UP.FIRE_PATTERN:
                //changefire pattern ie: wave , straight spiral , circular
                applyFirePattern((Constant.Bullet_Pattern)mUpgrade.mValue);
                break;
            case Constant.PICK_UP.RATE_OF_FIRE:
                //change rate of fire
                rateOfFire = rateOfFire / mUpgrade.mValue;
                break;
            case Constant.PICK_UP.WAVE_MAGNITUDE:
                //changes wave magnitude
                waveMagnitude = mUpgrade.mValue;
                break;
        }
    }
    public void applyFirePattern(Constant.Bullet_Pattern mPattern) {
    }

    public GameObject getLaserObject() {
        return LaserObject;
    }
}
