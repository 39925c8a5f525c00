/*
 * Plays a hit animation once the object starts. It picks the laser clip, or the regular clip
 * shrunk to quarter scale, then reacts to frame events: one hides this object's own renderer and
 * the other calls Recycle on the object.
 */
using UnityEngine;

public class HitAnimationHandler : MonoBehaviour {
	
	tk2dSpriteAnimator hitAnimation;
	public bool isLaserHit = false;
	// Use this for initialization
	
	
	void Start () {
		hitAnimation = GetComponent<tk2dSpriteAnimator>();
		hitAnimation.StopAndResetFrame();
		if (isLaserHit)
			hitAnimation.Play("HitLazer");
		else
		{
			hitAnimation.Play("Hit");
			transform.localScale = new Vector3(0.25f,0.25f,1);
		}
		hitAnimation.AnimationEventTriggered = HandleAnimationEvent;
	}
	
	void HandleAnimationEvent (tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
	{
		tk2dSpriteAnimationFrame frame = clip.GetFrame (frameNo);
		if (frame.eventInfo.Equals("DisbleRenderOfParent")){
			renderer.enabled = false;
		}
		else if(frame.eventInfo.Equals("AnimationEnded")){
			this.Recycle();
		}
	}
	
}
