/*
 * Steers a homing object at the object tagged "Player", then flies forward while turning toward it
 * at a capped rate. Start seeds the facing directly, and a coroutine then moves and turns the
 * object each frame. The object is recycled once it is out of bounds, but only after it has been
 * inside them at least once.
 */
using UnityEngine;
using System.Collections;

public class SuciderMovementScript : Entity
{
	GameObject TargetPlane;
	private float lastAngle;
	public float speed = 10f;
	private float X_SPEED = 15f, Y_SPEED = 10f;
    public float tolerance = 360f;
    /// <summary>
    /// Stays true until the first in-bounds check, so an object spawned outside the bounds is not
    /// recycled before it enters them.
    /// </summary>
    private bool initailOutOfBounds = true;
    private float SPEED_MULTIPLIER = 80f;

	void Start ()
	{
		//Find the target plane in the scene hierarchy.
		TargetPlane = GameObject.FindGameObjectWithTag("Player");
        startFollowShot(speed);
	}
	
	void Update ()
	{
	}

    public void startFollowShot(float speed)
    {
        this.X_SPEED = speed;
        this.Y_SPEED = speed;
        // Seeds lastAngle before the coroutine starts, so the first capped turn begins from the
        // true bearing.
        calculateProjectile();
        StartCoroutine(followShot());
    }


    IEnumerator followShot()
    {

        while (true)
        {
            if (isOutOfBound())
            {
                if (!initailOutOfBounds)
                {
                    this.Recycle<SuciderMovementScript>();
                }
            }
            else
            {
                initailOutOfBounds = false;
            }

            yield return new WaitForEndOfFrame();
            // Local x is the facing direction. For example, speed 10 at a deltaTime of 0.016 moves
            // 10 * 0.016 * 80 = 12.8 units this frame.
            gameObject.transform.Translate(new Vector3((X_SPEED * Time.deltaTime) * SPEED_MULTIPLIER, 0, 0));
            float pAngle = Constant.getAngle(TargetPlane.transform.position, this.transform.position);
            // Limits the turn to tolerance degrees per second and wraps across 360. At 360 and a
            // deltaTime of 0.016, it turns at most 5.76 degrees per frame.
            float angle = Mathf.MoveTowardsAngle(lastAngle, (Mathf.Rad2Deg * pAngle), (tolerance * Time.deltaTime));
            this.transform.localRotation = Quaternion.Euler(0, 0, angle);
            lastAngle = angle;
            yield return Constant._sync(this);
        }
    }

    void calculateProjectile()
    {
        float pAngle = Constant.getAngle(TargetPlane.transform.position, this.transform.position);
        float angle = Mathf.Rad2Deg * pAngle;
        this.transform.localRotation = Quaternion.Euler(0, 0, angle);
        lastAngle = angle;
	}
}
