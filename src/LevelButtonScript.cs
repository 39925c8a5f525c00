/*
 * Level-select button with two paths. One loads the scene for the current episode, using this
 * object's name as the level number. The other asks PlayView to load the stored episode and level,
 * but only when unlocked.
 */
using UnityEngine;

public class LevelButtonScript : MonoBehaviour {
	public PlayScreen PlayView;
	int Curr_Episode = 1;
	int Level =1;
	bool isUnlocked = true;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void onPlayPressed()
	{
		// The object name must be an integer string such as "7", or Convert.ToInt32 throws.
		Constant.CURRENT_LVL =	System.Convert.ToInt32(gameObject.name);
		print("Current level : "+Constant.CURRENT_LVL);
		Application.LoadLevel("SceneEp" + Constant.CURRENT_EP);
	}
	
    public void setCurr_EpisodeAndLEvel(int pCurr_Episode,int pLevel,bool pIsUnlocked)
    {
        Curr_Episode = pCurr_Episode;
        Level = pLevel;
        isUnlocked = pIsUnlocked;
    }
	
	public void onLevelButtonPressed()
	{
        if(isUnlocked)
		    PlayView.LoadLevel(Curr_Episode,Level);
	}
}
