/*
 * Moves a shell in a straight line each frame, then after ExplosionTime seconds splits it into
 * pooled bullets that fly curved paths and returns itself to the pool. setAngleAndShoot must run
 * first, since it stores the ClusterDTO that both the motion and the split read.
 */
using UnityEngine;
using System.Collections;

public class ClusterBullet : Entity {

	[SerializeField]
	private PlayerBullet BulletPrefab;
	private ClusterDTO ClusterInfo;
	public bool isPlayerBullet;
	private float invertMultiplier;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void setAngleAndShoot(ClusterDTO pDTO) {
		this.ClusterInfo = pDTO;
		StartCoroutine (shoot (0, this.ClusterInfo.BulletSpeed));
		Invoke ("shootItems", ClusterInfo.ExplosionTime);
		
	}

	public void shootItems() {
		this.clusterExplode ();
		this.Recycle ();
	}

	
	/// <summary>
	/// Translate defaults to local space, so the shell moves along its own y axis by BulletSpeed
	/// per frame, not scaled by frame time.
	/// </summary>
	IEnumerator shoot(float pX, float pY) {
		while (true) {
			yield return new WaitForEndOfFrame();
			gameObject.transform.Translate(new Vector3(pX, pY, 0) );
		}
	}

	 private void clusterExplode () {
		float numberOfClusters = ClusterInfo.ClusterCount;
		// Odd counts round up to even, e.g. 5 becomes 6, since bullets are spawned in mirrored
		// pairs.
		numberOfClusters += ClusterInfo.ClusterCount%2 == 0 ? 0 : 1;


		 Vector2 originPoint = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y);
		 Vector2 middlePoint, endPoint;
		 float spacingFromBullet = 50; //Same as the BULLET SPACING
		 float xSpread = spacingFromBullet * numberOfClusters;
		 float ySpan = isPlayerBullet ? 1300 : (-500);

		 PlayerBullet item;


		 // One pair per step, numberOfClusters bullets in all. All end at the origin's x and at
		 // ySpan; control points sit xSpread - 50*i to either side, e.g. 6 items give ±300, ±250,
		 // ±200, halfway in y.
		 for (int bulletCount = 0; bulletCount < numberOfClusters/2f ; bulletCount++) {
			 item = getBullet(gameObject.transform.position);
			 endPoint = new Vector2(originPoint.x, ySpan);
			 middlePoint =  new Vector2(originPoint.x +xSpread- spacingFromBullet*bulletCount, (originPoint.y +endPoint.y)/2  );
			 item.setCurveAndShoot(originPoint, middlePoint, endPoint, ClusterInfo.ClusterSpeed);
		
			 item = getBullet(gameObject.transform.position);
			 endPoint = new Vector2(originPoint.x, ySpan);
			 middlePoint =  new Vector2(originPoint.x -xSpread+ spacingFromBullet*bulletCount, (originPoint.y +endPoint.y)/2  );
			 item.setCurveAndShoot(originPoint, middlePoint, endPoint, ClusterInfo.ClusterSpeed);
			 
		 }
 	}

	private void circularFire() {
		float bulletCount = ClusterInfo.ClusterCount;
		float angleDiff = 360f/bulletCount;
		
		for (int positiveIndex = 0; positiveIndex < bulletCount; positiveIndex++) {
			PlayerBullet item = getBullet(gameObject.transform.position);
			item.setAngleAndShoot(ClusterInfo.ClusterSpeed, positiveIndex*angleDiff);
		}
	}

	private PlayerBullet getBullet(Vector3 posVect) {
		PlayerBullet item = ObjectPool.Spawn<PlayerBullet>(BulletPrefab, posVect);
		item.isPlayerBullet = isPlayerBullet;
		return item;
	}

}
