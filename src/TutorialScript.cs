/*
 * Runs a timed tutorial: the movement animation ping-pongs for seven seconds, then the bonus
 * animation plays. onDestroyBonus reveals enemy units, and onDestroyUnits shows the completion
 * animation. Three seconds later the tutorial flag is cleared and the tutorial is saved as played.
 * Two seconds after that the current episode's scene loads. Invoke calls these steps by method
 * name, so renaming one breaks the chain.
 */
using UnityEngine;

public class TutorialScript : MonoBehaviour {
	private const int MOVEMENTTUTORIALTIME = 7;
	[SerializeField] private GameObject Movement;
	[SerializeField] private GameObject Bonus;
	[SerializeField] private GameObject EnemyUnits;
	[SerializeField] private GameObject TutorialComplete;
	[SerializeField] private GameObject BonusTextArrow;
	public bool isBonusDestroyed = false;
	void Start () {
		playMovementTutorial();
		Constant.IS_TUTORIAL_ACTIVE = true;
		Invoke("disableMovementItem",MOVEMENTTUTORIALTIME);
	}
	public void disableMovementItem(){
		Movement.SetActive(false);
		playBonus();
	}
	private void playMovementTutorial(){
		Movement.SetActive(true);
		Movement.animation.wrapMode = WrapMode.PingPong;
		Movement.animation.Play();
	}
	private void playBonus(){
		Bonus.SetActive(true);
		Bonus.animation.Play();
	}
	
	public void onDestroyBonus(){
		isBonusDestroyed = true;
		EnemyUnits.SetActive(true);
		EnemyUnits.animation.Play();
	}
	
	public void onDestroyUnits(){
		showTutorialComplete();
	}
	
	public void showTutorialComplete(){
		TutorialComplete.SetActive(true);
		TutorialComplete.animation.wrapMode = WrapMode.PingPong;
		TutorialComplete.animation.Play();
		Invoke("onTutorialComplete",3);
	}
	
	public void onTutorialComplete(){
		Constant.IS_TUTORIAL_ACTIVE = false;
		PreferenceManager.setTutorialPlayed();
		Invoke("moveToLevel",2);
	}
	
	public void moveToLevel(){
		// With CURRENT_EP set to 2, this loads the scene SceneEp2.
		Application.LoadLevel("SceneEp"+Constant.CURRENT_EP);
	}
	
}
