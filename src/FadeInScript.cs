/*
 * Moves the sprite's alpha toward the target that FadeOut or FadeIn sets, stopping on arrival.
 */
using UnityEngine;

/// <summary>
/// Fades the object's sprite out or in, fadeSpeed of alpha a second.
/// </summary>
public class FadeInScript : MonoBehaviour {
	
	public float fadeSpeed = 1;
	public bool isFading = false;
	private float targetAlpha = 1;
	private tk2dSprite sprite;
	
	void Awake () {
		sprite = GetComponent<tk2dSprite>();
	}
	
	public void FadeOut() {
		targetAlpha = 0;
		isFading = true;
	}
	
	public void FadeIn() {
		targetAlpha = 1;
		isFading = true;
	}
	
	void Update () {
		if (!isFading)
			return;
		Color color = sprite.color;
		float step = fadeSpeed * Time.deltaTime;
		// Snaps to the target when within one step: alpha 0.95, target 1 and step 0.1 give 1, not
		// 1.05, so the fade then stops.
		color.a = Mathf.Abs(targetAlpha - color.a) <= step ? targetAlpha : color.a + (targetAlpha > color.a ? step : -step);
		sprite.color = color;
		isFading = color.a != targetAlpha;
	}
}
