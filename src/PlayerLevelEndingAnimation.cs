/*
 * Plays the player's exit sequence once a boss is beaten. It turns off collision, player control
 * and all three cannons. A coroutine then shrinks and regrows the thruster while an added
 * RandomMovement component flies the ship along the source path. Finally it asks the boss to show
 * the level-complete dialog.
 */
using UnityEngine;
using System.Collections;

public class PlayerLevelEndingAnimation : MonoBehaviour {
	public GameObject thruster;
	BaseBossScript boss;
	public GameObject source;
	// Use this for initialization
	public void  playAnimation (BaseBossScript b) {
		boss = b;
		GetComponent<Collider>().enabled =false;
		GameObject.Find("Root").GetComponent<PlayerControlScript>().enabled=false;
		PlayerEntity p = GetComponent<PlayerEntity>();
		p.mCannon.triggerOff();
		p.mSecondryCannon1.triggerOff();
		p.mSecondryCannon2.triggerOff();
		StartCoroutine( animate());
	}
	IEnumerator animate(){
		
		Vector3 scale = thruster.transform.localScale;
		// Puts the path's first point on the ship so that starting from the first point begins the
		// path where the ship already is.
		source.transform.GetChild(0).position =this.transform.position;
		
		float time = .2f;
		iTween.ScaleTo(thruster,scale/2,time);
		
		yield return new WaitForSeconds (.2f);
		time=2;
		
		RandomMovement  ran = this.gameObject.AddComponent(typeof(RandomMovement)) as RandomMovement;
		ran.source =source;
		ran.delay=0;
		ran.time=time;
		ran.useSourceAsPath=true;
		ran.startFromFirstPoint=true;
		ran.overrideUpdateCallBack =true;
		yield return new WaitForSeconds(1f);
		ran.time=1;
		iTween.ScaleTo(thruster,scale*2,.2f);
		yield return new WaitForSeconds(time/8);
		ran.time=time/2;
		yield return new WaitForSeconds(.5f);
		onAnimationEnded();
		
		
	}
	void onAnimationEnded(){
		boss.showLevelCompleteDialoge();
	}
}
