using UnityEngine;

/// <summary>
/// Health and death of an enemy unit. Player bullets and bombs hurt it; at zero it is counted,
/// its death animation plays on its child and the unit goes back to its pool at the clip's
/// AnimationEnded event. An eventTarget set in the scene hears eventMessage once the last live
/// enemy of the unit's group (its parent's children) is dead.
/// </summary>
public class EnemyScript : Entity {
	
	public tk2dSpriteAnimator deathAnimation;
	public GameObject eventTarget;
	public string eventMessage;
	private float health;
	private bool isDead;
	
	void OnEnable() {
		health = Constant.getHealth(Constant.CURRENT_LVL);
		isDead = false;
	}
	
	public void OnTriggerEnter(Collider colObject) {
		// A suicider ends in the ship it hits.
		if (colObject.gameObject.CompareTag(Constant.TAG_PLAYER) && GetComponent<SuciderMovementScript>() != null && !isDead) {
			die();
			return;
		}
		PlayerBullet bullet = colObject.gameObject.GetComponent<PlayerBullet>();
		if (bullet == null || !bullet.isPlayerBullet || isDead)
			return;
		// Lasers pass through, other shots end on the first unit they hit.
		if (!bullet.isLaser && !bullet.isSecondaryLazer)
			bullet.Recycle();
		damage(bullet.DAMAGE);
	}
	
	public void onBombCollisionEffect(Collider colObject) {
		damage(Constant.BOMB_DAMAGE);
	}
	
	private void damage(float amount) {
		if (isDead)
			return;
		health -= amount;
		if (health <= 0)
			die();
	}
	
	private void die() {
		isDead = true;
		Constant.EnemyDeathCount++;
		Constant.getSoundManager().playSound(Constant.Sounds.ENEMYDIE);
		collider.enabled = false;
		renderer.enabled = false;
		foreach (Cannon cannon in cannons())
			cannon.triggerOff();
		deathAnimation.gameObject.SetActive(true);
		deathAnimation.AnimationEventTriggered = HandleAnimationEvent;
		deathAnimation.PlayFrom(0);
		if (eventTarget != null && isLastOfGroup())
			eventTarget.SendMessage(eventMessage);
	}
	
	/// <summary>
	/// The cannons of this unit: on it and on its children.
	/// </summary>
	public Cannon[] cannons() {
		System.Collections.Generic.List<Cannon> found = new System.Collections.Generic.List<Cannon>();
		if (GetComponent<Cannon>() != null)
			found.Add(GetComponent<Cannon>());
		foreach (Transform child in transform) {
			if (child.GetComponent<Cannon>() != null)
				found.Add(child.GetComponent<Cannon>());
		}
		return found.ToArray();
	}
	
	private bool isLastOfGroup() {
		if (transform.parent == null)
			return true;
		foreach (Transform sibling in transform.parent) {
			EnemyScript other = sibling.GetComponent<EnemyScript>();
			if (other != null && other != this && !other.isDead && sibling.gameObject.activeInHierarchy)
				return false;
		}
		return true;
	}
	
	void HandleAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo) {
		if (clip.GetFrame(frameNo).eventInfo.Equals("AnimationEnded")) {
			deathAnimation.gameObject.SetActive(false);
			this.Recycle();
		}
	}
}
