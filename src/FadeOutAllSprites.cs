using UnityEngine;

/// <summary>
/// While enabled, fades out every sprite on the object and under it, fadeSpeed of alpha a second.
/// </summary>
public class FadeOutAllSprites : MonoBehaviour {
	
	public float fadeSpeed = 1;
	
	void Update () {
		fade(transform, fadeSpeed * Time.deltaTime);
	}
	
	private void fade(Transform node, float step) {
		tk2dSprite sprite = node.GetComponent<tk2dSprite>();
		if (sprite != null) {
			Color color = sprite.color;
			color.a = Mathf.Clamp(color.a - step, 0, 1);
			sprite.color = color;
		}
		foreach (Transform child in node)
			fade(child, step);
	}
}
