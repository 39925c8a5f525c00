using UnityEngine;

/// <summary>
/// The player's health and shield. Damage takes the shield first, then health; at zero health the
/// level is lost.
/// </summary>
public class PlayerCollisionScript : MonoBehaviour {
	
	public PlayerControlScript Root;
	private float currentHealth;
	private float currentSheild = 0;
	private bool isDead = false;
	
	void Start () {
		currentHealth = getMaxHealth();
	}
	
	public float getCurrentHealth() {
		return currentHealth;
	}
	
	public float getMaxHealth() {
		return Constant.getPlayerHealth();
	}
	
	public float getCurrentSheild() {
		return currentSheild;
	}
	
	public float getMaxSheild() {
		return Constant.MAX_PLAYER_SHEILD;
	}
	
	/// <summary>
	/// Uses one shield from the inventory to fill the shield.
	/// </summary>
	public void useSheildItem() {
		if (Constant.SHEILD_INVETORY_COUNT > 0) {
			Constant.SHEILD_INVETORY_COUNT = Constant.SHEILD_INVETORY_COUNT - 1;
			currentSheild = getMaxSheild();
		}
	}
	
	public void damagePlayer(float damage) {
		if (isDead)
			return;
		if (currentSheild > 0) {
			Constant.getSoundManager().playSound(Constant.Sounds.PLAYERSHIELDHIT);
			currentSheild -= damage;
			if (currentSheild >= 0)
				return;
			damage = -currentSheild;
			currentSheild = 0;
		} else {
			Constant.getSoundManager().playSound(Constant.Sounds.PLAYERHIT);
		}
		currentHealth -= damage;
		if (currentHealth <= 0) {
			currentHealth = 0;
			isDead = true;
			Constant.getSoundManager().playSound(Constant.Sounds.PLAYERDIE);
			// The wreck neither fires nor takes hits, so the level cannot be won after it is lost.
			GetComponent<Collider>().enabled = false;
			PlayerEntity ship = GetComponent<PlayerEntity>();
			ship.mCannon.triggerOff();
			ship.mSecondryCannon1.triggerOff();
			ship.mSecondryCannon2.triggerOff();
			Root.isWon = false;
			Root.showLevelFailCompleteScreen();
		}
	}
	
	public void OnTriggerEnter(Collider colObject) {
		PlayerBullet bullet = colObject.gameObject.GetComponent<PlayerBullet>();
		if (bullet != null) {
			if (!bullet.isPlayerBullet) {
				damagePlayer(bullet.DAMAGE);
				if (!bullet.isLaser)
					bullet.Recycle();
			}
		} else if (colObject.gameObject.GetComponent<EnemyScript>() != null) {
			damagePlayer(colObject.gameObject.GetComponent<SuciderMovementScript>() != null ? Constant.SUICIDER_HIT_DAMAGE : Constant.NORMALENEMY_HIT_DAMAGE);
		}
	}
}
