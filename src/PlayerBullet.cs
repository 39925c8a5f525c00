using UnityEngine;
using System.Collections;

/// <summary>
/// A shot of the player or of an enemy. It moves every frame in its own coroutine, waits while the
/// game is paused, and goes back to its pool once off screen. Lasers are beams that stay where their
/// cannon puts them.
/// </summary>
public class PlayerBullet : Entity {
	
	public DTO.BulletMetaInfo MetaInfo;
	public bool IsEnemyBullet { get; set; }
	public bool isPlayerBullet;
	public bool isLaser;
	public bool isRocket;
	public bool isSecondaryLazer;
	public float DAMAGE { get; set; }
	
	public int SpriteId {
		get { return GetComponent<tk2dSprite>().spriteId; }
		set { GetComponent<tk2dSprite>().spriteId = value; }
	}
	
	public string SpriteName {
		get { return GetComponent<tk2dSprite>().CurrentSprite.name; }
		set { GetComponent<tk2dSprite>().SetSprite(value); }
	}
	
	/// <summary>
	/// Flies straight at the angle in degrees, 0 being right and 90 up, speed units a frame.
	/// </summary>
	public void setAngleAndShoot(float speed, float angle) {
		StopAllCoroutines();
		transform.localRotation = Quaternion.Euler(0, 0, angle);
		StartCoroutine(followShot(null, speed, 0, angle));
	}
	
	public void setAngleAndShootLaser(float angle) {
		StopAllCoroutines();
		isLaser = true;
		transform.localRotation = Quaternion.Euler(0, 0, angle);
	}
	
	/// <summary>
	/// Heads for the target and turns towards it by at most tolerance degrees a frame while it
	/// lives. Without a target it flies straight on: up for the player, down for enemies.
	/// </summary>
	public void startFollowShot(GameObject target, float speed, float tolerance) {
		StopAllCoroutines();
		float angle = isPlayerBullet ? 90 : 270;
		if (isLive(target))
			angle = Constant.getAngle(target.transform.position, transform.position) * Mathf.Rad2Deg;
		transform.localRotation = Quaternion.Euler(0, 0, angle);
		StartCoroutine(followShot(target, speed, tolerance, angle));
	}
	
	/// <summary>
	/// Flies along the curve from origin through middle to end, then straight on.
	/// </summary>
	public void setCurveAndShoot(Vector2 origin, Vector2 middle, Vector2 end, float speed) {
		StopAllCoroutines();
		StartCoroutine(curveShot(origin, middle, end, speed));
	}
	
	private bool isLive(GameObject target) {
		return target != null && target.activeInHierarchy;
	}
	
	// Without a target the shot keeps its angle.
	IEnumerator followShot(GameObject target, float speed, float tolerance, float angle) {
		while (true) {
			yield return new WaitForEndOfFrame();
			if (isLive(target)) {
				float toTarget = Constant.getAngle(target.transform.position, transform.position) * Mathf.Rad2Deg;
				angle = Mathf.MoveTowardsAngle(angle, toTarget, tolerance);
				transform.localRotation = Quaternion.Euler(0, 0, angle);
			}
			transform.Translate(new Vector3(speed, 0, 0));
			if (isOutOfBound()) {
				this.Recycle();
				yield break;
			}
			yield return Constant._sync(this);
		}
	}
	
	IEnumerator curveShot(Vector2 origin, Vector2 middle, Vector2 end, float speed) {
		// The control point that makes the quadratic curve pass through middle halfway.
		Vector2 control = new Vector2(2 * middle.x - (origin.x + end.x) / 2, 2 * middle.y - (origin.y + end.y) / 2);
		float length = Vector3.Distance(origin, middle) + Vector3.Distance(middle, end);
		float t = 0;
		Vector3 last = origin;
		while (true) {
			yield return new WaitForEndOfFrame();
			Vector3 next;
			if (t < 1) {
				t = length > 0 ? Mathf.Clamp(t + speed / length, 0, 1) : 1;
				float u = 1 - t;
				next = new Vector3(u * u * origin.x + 2 * u * t * control.x + t * t * end.x, u * u * origin.y + 2 * u * t * control.y + t * t * end.y, transform.position.z);
			} else {
				Vector3 heading = transform.position - last;
				next = transform.position + (heading.magnitude > 0 ? heading / heading.magnitude * speed : new Vector3(0, isPlayerBullet ? speed : -speed, 0));
			}
			last = transform.position;
			transform.position = next;
			if (isOutOfBound()) {
				this.Recycle();
				yield break;
			}
			yield return Constant._sync(this);
		}
	}
}
