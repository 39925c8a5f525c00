/*
 * Opens the pause panel on Escape or a button click unless the level-complete screen is showing,
 * with the pause itself going through the shared Constant toggle.
 */
using UnityEngine;

public class PauseScript : MonoBehaviour {

	bool isPaused =false;
	[SerializeField] GameObject PausePanel;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	if(Input.GetKeyDown(KeyCode.Escape)){
		if(!Constant.IS_LEVEL_COMPLETE_SCREEN_ACTIVE){
			// Escape only pauses and never resumes, because the toggle is skipped when the game is
			// already paused.
			if(!Constant.isPaused())
				 Constant.pauseResumeGame();
			PausePanel.SetActive(true);
			}
		} 
	}
	public void onPauseClicked(){
		if(!Constant.IS_LEVEL_COMPLETE_SCREEN_ACTIVE){
		Constant.pauseResumeGame();
		PausePanel.SetActive(true);
		}
	}
}
