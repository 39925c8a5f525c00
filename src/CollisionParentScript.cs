/*
 * Tracks the health of one boss part, taking damage from the static
 * GroupCollisionScript.onBulletHit event. When health reaches zero, it raises onPartDestroyedEvent
 * once and plays a pooled death animation whose end hides the part or its child.
 */
using UnityEngine;

public class CollisionParentScript : MonoBehaviour {

	public Constant.Boss3Parts PartId;
	public float BASE_HEALTH;
	private float CurrentHealth;
	[SerializeField]
	private GameObject ChildObject;
	[SerializeField]
	private GameObject Tail;
	public tk2dSpriteAnimator deathAnimation;
	public Vector3 blastOffet;
	bool onDestroyedCalled;


	public static event System.Action onPartDestroyedEvent;

	// Use this for initialization
	void Start () {
		ObjectPool.CreatePool<tk2dSpriteAnimator>(deathAnimation);
		CurrentHealth = BASE_HEALTH + Constant.getBossHealth(Constant.CURRENT_LVL);
		GroupCollisionScript.onBulletHit += onPartHit;
	}
	
	public void onPartHit(Constant.Boss3Parts id, float damage) {
		// Every part hears every hit, so only hits for this PartId count.
		if (PartId == id) {
			CurrentHealth-=damage;

			if (CurrentHealth <= 0) {
				print ("destroy boss");
				// Nothing happens at zero health while no listener is subscribed. The animation
				// spawns again on each later hit, but onDestroyedCalled lets the event fire only
				// once.
				if (onPartDestroyedEvent != null) {
					if (deathAnimation!= null) {
						tk2dSpriteAnimator item = getDeathAnimation();
						item.AnimationEventTriggered = HandleAnimationEvent;
						item.PlayFrom(0);
					}
					if ( !onDestroyedCalled ) {
						onDestroyedCalled = true;
						onPartDestroyedEvent();	
					}
				} else {
					print ("is null");
				}
			}
		}
	}

	public tk2dSpriteAnimator getDeathAnimation() {
		return ObjectPool.Spawn<tk2dSpriteAnimator>(this.deathAnimation, gameObject.transform.position + blastOffet);
	}

	private void HandleAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo) {
		tk2dSpriteAnimationFrame frame = clip.GetFrame(frameNo);
		if (frame.eventInfo.Equals("AnimationEnded")) {
			animator.gameObject.SetActive(false);
			// With a ChildObject, only that child is hidden; otherwise Tail and this part are
			// hidden.
			if ( ChildObject != null ) {
				ChildObject.SetActive(false);	
			} else {
				if ( Tail != null) {
					Tail.SetActive(false);
				}
				gameObject.SetActive(false);
			}
			
		}
	}

	void OnDestroy() {
		GroupCollisionScript.onBulletHit -= onPartHit;
	}
}
