/*
 * Tracks health for one destructible boss-tank part and applies damage from player bullets and
 * bombs. A head part ignores damage until every child under Claw is inactive. Any other part loses
 * health per hit and spawns a hit effect. At zero health it plays a pooled death animation, stops
 * the Cannon on the same object, hides that cannon's laser and raises the static
 * onPartDestroyedEvent once. Frame events from the death animation then hide the part and the
 * animation object.
 */
using UnityEngine;

public class TankPartCollision : MonoBehaviour {

    private const float MAX_HEALTH = 100;
    public float BASE_HEALTH;
    public DTO.UnitMetaInfo mMetaIfo;
    /// <summary>
    /// Overwritten in Start with BASE_HEALTH plus the boss health for the current level.
    /// </summary>
    private float CurrentHealth = MAX_HEALTH;
    /// <summary>
    /// Lets the death sequence run only once, even if more hits land before the part is hidden.
    /// </summary>
    private bool isDestroyed = false;
    public bool isHead = false;
    [SerializeField]
    GameObject Claw;
    private int clawCount = 2;
    public HitAnimationHandler hitAnimationPrefab;
    public tk2dSpriteAnimator deathAnimation;
    public Vector3 blastOffset;

    /// <summary>
    /// Static, so a handler hears about the destruction of every part in every instance.
    /// </summary>
    public static event System.Action onPartDestroyedEvent;

    // Use this for initialization
    void Start() {
        ObjectPool.CreatePool<tk2dSpriteAnimator>(deathAnimation);
        CurrentHealth = BASE_HEALTH + Constant.getBossHealth(Constant.CURRENT_LVL);

    }
    void Update() {
        // Wakes the body every frame so trigger callbacks such as OnTriggerStay keep arriving even
        // when nothing moves.
        if (gameObject.rigidbody != null)
            gameObject.rigidbody.WakeUp();
    }
    public void OnTriggerStay(Collider colObject) {
        //enemy tank can kill the payer by getting too close..is a valid tactic
        if (colObject.gameObject.tag.Equals(Constant.TAG_PLAYER)) {
            print("colliding with player TANK PARTTT");
            //get the script and kill the player
            PlayerCollisionScript mPlayerScript = colObject.gameObject.GetComponent<PlayerCollisionScript>();
            // Runs on each physics step of overlap, so damage builds up at 1 per step while the
            // player touches the part.
            mPlayerScript.damagePlayer(1f);
        }

    }
    public void OnTriggerEnter(Collider colObject) {

        // Bullet hits are handled only when this part has a rigidbody.
        if (gameObject.rigidbody != null) {
            var mPlayerBullet = colObject.gameObject.GetComponent<PlayerBullet>();//see if it is collideing with Player Bullet
            if (mPlayerBullet != null) {
                if (mPlayerBullet.isPlayerBullet) {
                    // Laser bullets stay alive after a hit; every other bullet goes back to the
                    // pool.
                    if (mPlayerBullet.isLaser) {
                        //do nothing
                    }
                    else {
                        colObject.gameObject.GetComponent<PlayerBullet>().Recycle();
                    }
                    // The hit that finds all claws gone only clears isHead, and damage starts with
                    // the next hit.
                    if (isHead) {
                        if (areClawsDestoryed()) {
                            isHead = false;
                        }
                        return;
                    }
                    if (hitAnimationPrefab != null) {
                        Constant.getSoundManager().playSound(Constant.Sounds.PLAYERHIT);
                        var obj = ObjectPool.Spawn<HitAnimationHandler>(hitAnimationPrefab, colObject.transform.position).gameObject;
                        obj.transform.Translate(0, 0, -.5f);
                    }
                    // Damage comes from the bullet: a part with 60 health hit by bullets of damage
                    // 25 dies on the third hit.
                    CurrentHealth -= mPlayerBullet.DAMAGE;
                    if (CurrentHealth <= 0 && !isDestroyed) {
                        if (deathAnimation != null) {
                            //the instantiate animation will disable the object when the animation is done .. see the the method HandleAnimationEvent
                            var mDeathAnim = getDeathAnimation();
                            // The callback is bound to this part, so the animation's frame events
                            // act on it through HandleAnimationEvent.
                            mDeathAnim.AnimationEventTriggered = HandleAnimationEvent;
                            mDeathAnim.PlayFrom(0);
                        }
                        isDestroyed = true;
                        var mCannon = gameObject.GetComponent<Cannon>();
                        if (mCannon != null) {
                            mCannon.triggerOff();
                            if (mCannon.laserInstace != null) {
                                mCannon.laserInstace.gameObject.SetActive(false);
                            }
                        }

                        StopAllCoroutines();
                        if (onPartDestroyedEvent != null) {
                            onPartDestroyedEvent();
                        }
                    }
                }
            }
            else if (colObject.gameObject.tag.Equals("Bomb")) {

            }
        }
    }

    /// <summary>
    /// Follows the same rules as a bullet hit but subtracts the fixed Constant.BOMB_DAMAGE and has
    /// no bullet to recycle. The Bomb branch in OnTriggerEnter does nothing, so bomb damage arrives
    /// only through this method.
    /// </summary>
    public void onBombCollisionEffect(Collider colObject) {
        if (isHead) {
            if (areClawsDestoryed()) {
                isHead = false;
            }
            return;
        }
        if (hitAnimationPrefab != null) {
            Constant.getSoundManager().playSound(Constant.Sounds.PLAYERHIT);
            var obj = ObjectPool.Spawn<HitAnimationHandler>(hitAnimationPrefab, colObject.transform.position).gameObject;
            obj.transform.Translate(0, 0, -.5f);
        }
        CurrentHealth -= Constant.BOMB_DAMAGE;
        if (CurrentHealth <= 0 && !isDestroyed) {
            if (deathAnimation != null) {
                //the instantiate animation will disable the object when the animation is done .. see the the method HandleAnimationEvent
                var mDeathAnim = getDeathAnimation();
                mDeathAnim.AnimationEventTriggered = HandleAnimationEvent;
                mDeathAnim.PlayFrom(0);
            }
            isDestroyed = true;

            var mCannon = gameObject.GetComponent<Cannon>();
            if (mCannon != null) {
                mCannon.triggerOff();
                if (mCannon.laserInstace != null) {
                    mCannon.laserInstace.gameObject.SetActive(false);
                }
            }
            StopAllCoroutines();
            if (onPartDestroyedEvent != null) {
                onPartDestroyedEvent();
            }
        }
    }

    public bool areClawsDestoryed() {
        // Also returns true when Claw has no children.
        foreach (Transform claw in Claw.transform) {
            if (claw.gameObject.activeSelf) {
                return false;
            }
        }
        return true; //<< ALL are Destoryed

    }
    public tk2dSpriteAnimator getDeathAnimation() {
        return ObjectPool.Spawn<tk2dSpriteAnimator>(deathAnimation, gameObject.transform.position + blastOffset);
    }

    void HandleAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo) {
        tk2dSpriteAnimationFrame f = clip.GetFrame(frameNo);
        // Frame events drive cleanup: one hides this part, another hides the death animation
        // object. The strings must match the clip's frame event text exactly.
        if (f.eventInfo.Equals("DisbleRenderOfParent")) {
            gameObject.SetActive(false);
        }
        else if (f.eventInfo.Equals("AnimationEnded")) {
            animator.gameObject.SetActive(false);
        }

        // Runs for every event frame, including frames with any other event text.
        var mCannon = gameObject.GetComponent<Cannon>();
        if (mCannon != null) {
            mCannon.triggerOff();
        }
    }
}
