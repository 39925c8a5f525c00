/*
 * Scrolls the material's main texture downward in a coroutine loop, keeping the offset above -1.
 * After stopParallax the speed shrinks 1% per pass, and Constant.BOSS_STOPTIME seconds later
 * stopMovement halts all coroutines, which freezes the texture.
 */
using UnityEngine;
using System.Collections;

public class ParallaxHandler : MonoBehaviour {

	private float yOffset;
	private bool isStopping;
	
	void Start() {
		StartCoroutine(startMovement());
	}
	
	private float SPEED = 0.25185f;
	
	public void stopParallax()
	{
		isStopping = true;
		Invoke("stopMovement",Constant.BOSS_STOPTIME);
	}
	
	public void stopMovement()
	{
		StopAllCoroutines();
	}
	
	private IEnumerator startMovement() {
		while(true) {
			yield return new WaitForEndOfFrame();
			
			if (isStopping)
			{
				SPEED *=0.99f;
			}
			yOffset -= SPEED * Time.deltaTime;
			// Example: an offset of -1.02 becomes -0.02, which shows the same texture position
			// because offsets repeat every whole unit.
			if(yOffset < -1)
				yOffset += 1;
			gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0f, yOffset));
			yield return Constant._sync(this);
		}
	}
}
