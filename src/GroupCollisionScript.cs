using UnityEngine;
using System;

public class GroupCollisionScript : MonoBehaviour
{

	public Constant.Boss3Parts PartId;

	// indicate when the part is shot by a bullet
	public static event Action<Constant.Boss3Parts, float> onBulletHit;

	//anim to display when damaged (leave empty if none)
	public HitAnimationHandler hitAnimationPrefab;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Waking the rigidbody every frame stops it from sleeping, so trigger callbacks such as
		// OnTriggerStay keep firing while something stays in contact.
		if(gameObject.rigidbody != null)
		{
			gameObject.rigidbody.WakeUp();
		}		
	}

	public void OnTriggerEnter(Collider colObject)
	{
		// Parts without a rigidbody ignore bullet hits entirely.
		if(gameObject.rigidbody != null)
		{
			PlayerBullet bullet = colObject.gameObject.GetComponent<PlayerBullet>();
			if (bullet != null && bullet.isPlayerBullet)
			{
				// spawn animation if there is one
				if (hitAnimationPrefab != null)
				{
					Constant.getSoundManager().playSound(Constant.Sounds.PLAYERHIT);				
					GameObject hitAnim = ObjectPool.Spawn(hitAnimationPrefab, colObject.transform.position).gameObject;
					hitAnim.transform.Translate(0f,0f,-0.5f);
				}
				
				// Lasers are not recycled, so one laser keeps hitting; ordinary bullets return to
				// the pool on the first hit.
				if (!bullet.isLaser)
				{
					colObject.gameObject.GetComponent<PlayerBullet>().Recycle();
				}
				// display damage
				if (onBulletHit != null) { onBulletHit(PartId, bullet.DAMAGE); }
			}
		}
	}

	// damage player when standing
	public void OnTriggerStay(Collider colObject)
	{
		// Assumes every Player-tagged object carries a PlayerCollisionScript.
		if (colObject.gameObject.tag.Equals(Constant.TAG_PLAYER))
		{
			print ("colliding with GROUP PART");
			PlayerCollisionScript player = colObject.gameObject.GetComponent<PlayerCollisionScript>();
			// Runs on every physics step of contact, so damage grows with the time spent touching
			// the part.
			player.damagePlayer(1f);
		}
	}

}
