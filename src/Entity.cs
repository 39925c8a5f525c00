using UnityEngine;

/// <summary>
/// Base of everything that moves on screen. Positions are local; the screen spans 0..SCREEN_WIDTH
/// and 0..SCREEN_HEIGHT in world units.
/// </summary>
public class Entity : MonoBehaviour {
	
	public float getY() {
		return transform.localPosition.y;
	}
	
	public void setY(float y) {
		transform.localPosition = new Vector3(transform.localPosition.x, y, transform.localPosition.z);
	}
	
	public void setPosition(float x, float y) {
		transform.localPosition = new Vector3(x, y, transform.localPosition.z);
	}
	
	public bool isOutOfBound() {
		Vector3 pos = transform.position;
		return pos.x < 0 || pos.x > Constant.SCREEN_WIDTH || pos.y < 0 || pos.y > Constant.SCREEN_HEIGHT;
	}
	
	/// <summary>
	/// Enemies come in from above the screen, so only the bottom and the sides count.
	/// </summary>
	public bool isEnemyOutOfBound() {
		Vector3 pos = transform.position;
		return pos.x < 0 || pos.x > Constant.SCREEN_WIDTH || pos.y < 0;
	}
}
