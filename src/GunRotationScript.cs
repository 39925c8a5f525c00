/*
 * Turns the object about z each frame to aim its Cannon: under FOLLOW it eases toward a target
 * looked up once in Start, otherwise it copies angleOfFire; offset is added either way.
 */
using UnityEngine;

public class GunRotationScript : MonoBehaviour {

	public Cannon canon;
	public float offset = -90f;
	public float tolerance = 360f;
	GameObject target;
	float lastAngle;

	// Use this for initialization
	void Start () {
		canon = gameObject.GetComponent<Cannon>();
		
		// its ugly but it works
		if (canon.mBulletPattern == Constant.Bullet_Pattern.FOLLOW)
		{
			if (canon.isFiredByPlayer)
				target = GameObject.FindGameObjectWithTag("enemy");
			else
				target = GameObject.FindGameObjectWithTag("Player");
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (canon.mBulletPattern == Constant.Bullet_Pattern.FOLLOW)
		{

			if (target != null)
			{
				float angle = Constant.getAngle(target.transform.position, transform.position);
				// The angle is treated as radians; each frame turns at most tolerance degrees per
				// second, e.g. 360 at 0.02 s gives 7.2 degrees, starting from lastAngle 0.
				float new_angle = Mathf.MoveTowardsAngle(lastAngle, angle * Mathf.Rad2Deg, tolerance * Time.deltaTime);
				transform.localRotation = Quaternion.Euler(0f, 0f, new_angle + offset); //rotates to face it
				lastAngle = new_angle;
			}
		}
		else
		{
			transform.localRotation = Quaternion.Euler(0f, 0f, canon.angleOfFire + offset);
		}
		

	}
}
