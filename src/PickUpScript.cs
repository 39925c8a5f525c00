using UnityEngine;

/// <summary>
/// A pickup drifting down the screen; the player's ship takes it into its main cannon.
/// </summary>
public class PickUpScript : MonoBehaviour {
	
	public DTO.Pickup mPickUp;
	public float speed = 100;
	
	void Update () {
		transform.Translate(new Vector3(0, -speed * Time.deltaTime, 0));
		if (transform.position.y < 0)
			Destroy(gameObject);
	}
	
	public void OnTriggerEnter(Collider colObject) {
		PlayerEntity player = colObject.gameObject.GetComponent<PlayerEntity>();
		if (player == null)
			return;
		player.mCannon.upgrade(mPickUp);
		Constant.getSoundManager().playSound(Constant.Sounds.PLAYERPICKUPSOUND);
		Destroy(gameObject);
	}
}
