using UnityEngine;

/// <summary>
/// The player's ship and its guns.
/// </summary>
public class PlayerEntity : MonoBehaviour {
	
	public Cannon mCannon;
	public SecondaryCannon mSecondryCannon1;
	public SecondaryCannon mSecondryCannon2;
	
	/// <summary>
	/// Hits every enemy and boss part on screen.
	/// </summary>
	public void fireBomb() {
		foreach (string tag in new string[] {"enemy", "BossPart"}) {
			foreach (GameObject target in GameObject.FindGameObjectsWithTag(tag)) {
				Vector3 pos = target.transform.position;
				if (pos.x >= 0 && pos.x <= Constant.SCREEN_WIDTH && pos.y >= 0 && pos.y <= Constant.SCREEN_HEIGHT)
					target.SendMessage("onBombCollisionEffect", target.collider, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
