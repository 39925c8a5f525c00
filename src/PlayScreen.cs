/*
 * Drives the episode select screen, where the player steps through episodes 1 to 5. Each change
 * closes the gate and updates the title, then reopens the gate 1.5 s later with that episode's
 * background and lock bars. The level panel has one button per child, and levels unlock in
 * sequence from saved star counts. A locked episode is bought with cash through the unlock panel.
 * Choosing a level plays the takeoff effects, stores the episode and level in Constant, and loads
 * the scene after a delay.
 */
using UnityEngine;

/*
	Screen that loads episode and level details.
*/
public class PlayScreen : MonoBehaviour 
{
	/// <summary>
	/// Upper bound for selectedEpisode; EpisodeNames is indexed by selectedEpisode-1, so it needs
	/// at least this many entries.
	/// </summary>
	private const int TotalEpisodesInGame = 5;
	public string[] EpisodeNames;
	public GameObject EpisodeTitle;
	public GameObject LevelPanel;
	public GameObject EpisodePanel;
	public GameObject EpisodeBars;
	public GameObject PlayerObject;
	
	public GameObject Gate;
	public GameObject ShowLevelBtn;
	public AudioSource GateOpen;
	public AudioSource TakeOff;

	public GameObject UnlockEpisodePanel;
	public GameObject EpisodeSwitchController;

	/// <summary>
	/// 1-based episode number, kept between 1 and TotalEpisodesInGame by the next and previous
	/// handlers; Start replaces it with Constant.CURRENT_EP.
	/// </summary>
	int selectedEpisode=1;
	
	/// <summary>
	/// Local position the lock bars return to after their unlock animation has moved them.
	/// </summary>
	Vector3 barsStartPosition;
	
	// Use this for initialization
	void Start () {
		// Captured before any animation can move the bars, so GateOpenAnimation can put them back.
		barsStartPosition=EpisodeBars.transform.localPosition;
		// This check runs with the initial episode 1; GateOpenAnimation, invoked 1.5 s after
		// showEpisodeDetails, sets the bars again for the episode actually shown.
		EpisodeBars.SetActive(!PreferenceManager.getEpisodeUnlockedStatus(selectedEpisode));
		
		Constant.SELECTED_SECONDARY_WEAPON = PreferenceManager.GetSelectedWeapon();
		// The enum is zero-based while the saved selection is one-based, so weapon 1 maps to enum
		// value 0.
		Constant.secondaryWeaponType = (Constant.Player_Secondary_Weapon_Type) (Constant.SELECTED_SECONDARY_WEAPON-1);
		
		selectedEpisode = Constant.CURRENT_EP;
		
		showEpisodeDetails();	
	}
	
	// Update is called once per frame
	void Update () {
	}

	/*********						Functionalities					***********/
	
	public void onPlayButtonPressed() {
		animation["OpenSelectEpisode"].time = 0;
		animation["OpenSelectEpisode"].speed=1f;
		animation.Play("OpenSelectEpisode");
	}
	
	public void onStoreButtonPressed() {
		animation["OpenStoreAnim"].time = 0;
		animation["OpenStoreAnim"].speed=1f;
		animation.Play("OpenStoreAnim");
	}
	
	public void onMenuButtonPressed() {
		// Plays the same clip backwards from 0.5 s, returning the view to the main menu.
		animation["OpenSelectEpisode"].time = 0.5f;
		animation["OpenSelectEpisode"].speed=-1f;
		animation.Play("OpenSelectEpisode");
	}
	
	public void onNextEpisodeButtonPressed() {
		if (selectedEpisode<TotalEpisodesInGame) {
			selectedEpisode++;
			showEpisodeDetails();
		}
	}
	
	public void onPreviousEpisodeButtonPressed() {
		if (selectedEpisode>1) {
			selectedEpisode--;
			showEpisodeDetails();
		}
	}

	/// <summary>
	/// The gate closes now and opens 1.5 s later, and GateOpenAnimation swaps the background sprite
	/// and lock bars while it opens; the level list is rebuilt only when it is already showing.
	/// </summary>
	private void showEpisodeDetails() {
		GateClosAnimation();
		Invoke("GateOpenAnimation", 1.5f);
		UnlockEpisodePanel.SetActive(false);
		EpisodeTitle.GetComponent<TextMesh>().text =EpisodeNames[selectedEpisode-1];
		if (LevelPanel.activeSelf) {
			showLevelDetails(selectedEpisode);
		}
	}

	/// <summary>
	/// Rewinds both door clips to time 1 and plays them at speed -1, so they run from open to
	/// closed.
	/// </summary>
	public void GateClosAnimation() {
		Gate.SetActive(true);
		Gate.transform.FindChild("LeftGate").animation["DoorOpenAnim"].time =1;
		Gate.transform.FindChild("LeftGate").animation["DoorOpenAnim"].speed=-1;
		Gate.transform.FindChild("RightGate").animation["DoorOpen2"].speed=-1;
		Gate.transform.FindChild("RightGate").animation["DoorOpen2"].time =1;
		Gate.transform.FindChild("LeftGate").animation.Play();
		Gate.transform.FindChild("RightGate").animation.Play();
	}

	public void GateOpenAnimation() {
		GateOpen.Play();
		Gate.transform.FindChild("LeftGate").animation["DoorOpenAnim"].time =0;
		Gate.transform.FindChild("LeftGate").animation["DoorOpenAnim"].speed=1;
		Gate.transform.FindChild("RightGate").animation["DoorOpen2"].speed=1;
		Gate.transform.FindChild("RightGate").animation["DoorOpen2"].time =0;
		Gate.transform.FindChild("LeftGate").animation.Play();
		Gate.transform.FindChild("RightGate").animation.Play();
		// The background sprite is looked up by the episode's name, so each entry of EpisodeNames
		// must also be a sprite name in the collection.
		EpisodePanel.transform.FindChild("EpisodeBG").GetComponent<tk2dSprite>().spriteId = EpisodePanel.transform.FindChild("EpisodeBG").GetComponent<tk2dSprite>().GetSpriteIdByName(EpisodeNames[selectedEpisode-1]);
			
		// Stopping the unlock animation and restoring the start position resets bars that an
		// earlier unlock moved; they stay visible only for a locked episode.
		EpisodeBars.animation.Stop();
		EpisodeBars.SetActive(!PreferenceManager.getEpisodeUnlockedStatus(selectedEpisode));
		EpisodeBars.transform.localPosition=barsStartPosition;
	}
	
	public void onSelectEpisodeButtonPressed() {
		if (!LevelPanel.activeSelf) { // Load again
			UnlockEpisodePanel.SetActive(false);
			LevelPanel.SetActive(true);
			showLevelDetails(selectedEpisode);
			// Open state: the toggle button is flipped vertically and moved down to y -458; the
			// else branch restores scale 1 and y -68, and LoadLevel does the same.
			ShowLevelBtn.transform.localScale = new Vector3(1,-1,1);
			ShowLevelBtn.transform.localPosition = new Vector3(ShowLevelBtn.transform.localPosition.x, -458, ShowLevelBtn.transform.localPosition.z );
		} else {
			ShowLevelBtn.transform.localPosition = new Vector3(ShowLevelBtn.transform.localPosition.x, -68, ShowLevelBtn.transform.localPosition.z );
			ShowLevelBtn.transform.localScale = new Vector3(1,1,1);
			LevelPanel.SetActive(false);
		}	
	}
	
	public void showUnlockEpisodePanel() {
		LevelPanel.SetActive(false);
		UnlockEpisodePanel.SetActive(true);
		UnlockEpisodePanel.transform.FindChild("BtnUnlockEp").gameObject.SetActive(true);
		// The cost in the text comes from getEpisodeUnlockCost, e.g. 4500 for episode 3.
		UnlockEpisodePanel.transform.FindChild("UnlockEpText").GetComponent<TextMesh>().text =	"This Episode  Require "+getEpisodeUnlockCost(selectedEpisode)+System.Environment.NewLine+
				" Cash to be unlocked. Do You "+System.Environment.NewLine+
				"Want to Unlock";
	}
	
	public void closeUnlockEpisodePanel() {
		UnlockEpisodePanel.SetActive(false);
	}
	
	private void showLevelDetails(int episode){
		// Levels unlock in sequence: firstLock stays true while each earlier level has at least
		// one star, and turns false after the first level with zero stars, which locks every level
		// after it.
		bool firstLock=true;
		int star;
		bool isEpisodeUnlocked = PreferenceManager.getEpisodeUnlockedStatus(selectedEpisode);
		// Child i of LevelPanel is level i+1. With stars 3, 1, 0, 2, levels 1 to 3 show as open,
		// level 3 being the first with no stars, and level 4 shows locked.
		for (int i = 0; i < LevelPanel.transform.GetChildCount(); i++) {		
			star = getUserStars(i);
			Transform levelButton = LevelPanel.transform.GetChild(i);
			
			// The button gets the lock state from before this level's stars are counted; the
			// locked branch overrides it with false.
			levelButton.gameObject.GetComponent<LevelButtonScript>().setCurr_EpisodeAndLEvel(selectedEpisode,i+1,firstLock);
			// When the episode is not unlocked, every level shows locked, whatever its stars.
			if(firstLock && isEpisodeUnlocked) {
				levelButton.FindChild("levelLocked").gameObject.SetActive(false);
				levelButton.FindChild("LvlText").gameObject.SetActive(true);
				Transform stars = levelButton.FindChild("Stars");
				// Shows the star children up to the star count, e.g. 2 stars turns on children 0
				// and 1 and hides child 2.
				for (int j = 0; j < 3; j++) {
					if (j+1<=star)
						stars.GetChild(j).gameObject.SetActive(true);
					else
						stars.GetChild(j).gameObject.SetActive(false);
				}
				firstLock = (star==0)? false : true;

			} else {
				
				levelButton.gameObject.GetComponent<LevelButtonScript>().setCurr_EpisodeAndLEvel(selectedEpisode,i+1,false);
				levelButton.FindChild("levelLocked").gameObject.SetActive(true);
				levelButton.FindChild("LvlText").gameObject.SetActive(false);
				Transform stars = levelButton.FindChild("Stars");
				for (int j = 0; j < stars.childCount; j++) {
						stars.GetChild(j).gameObject.SetActive(false);
				}
			}					
		}
	}

	/// <summary>
	/// Episode 1, and any number outside 2 to 5, costs nothing.
	/// </summary>
	public int getEpisodeUnlockCost(int episodeNumber) {
		switch (episodeNumber) {
		case 2:
			return 1800;
		case 3:
			return 4500;
		case 4:
			return 7500;
		case 5:
			return 11000;
		default:
			return 0;
		}
	}
	public void onUnlockEpisodePressed() {
	 	int cash  = PreferenceManager.GetCash();
		// Cash equal to the cost is enough, as in the store: exactly 1800 cash unlocks episode 2.
		if (cash >=getEpisodeUnlockCost(selectedEpisode)) {
			UnlockEpisodePanel.SetActive(false);
			// The bars stay active while this plays; they are hidden only when GateOpenAnimation
			// next runs for this episode.
			EpisodeBars.animation.Play();
			PreferenceManager.addCash(-getEpisodeUnlockCost(selectedEpisode));
			PreferenceManager.SaveEpisodeUnlocked(selectedEpisode);
		} else {
			// Without enough cash, the in-app purchase view of the parent UIMainMenu opens.
			transform.parent.GetComponent<UIMainMenu>().showInAppScreen();
		}
	}
	
	public void LoadLevel(int Curr_Episode, int Level) {
		// Only episodes up to the last one start a level.
		if (selectedEpisode<=TotalEpisodesInGame) {
			ShowLevelBtn.transform.localPosition = new Vector3(ShowLevelBtn.transform.localPosition.x, -68, ShowLevelBtn.transform.localPosition.z );
			ShowLevelBtn.transform.localScale = new Vector3(1,1,1);
			TakeOff.Play();
			Constant.hideAdmob();
			PlayerObject.transform.FindChild("Engine1").animation.Play();
			PlayerObject.transform.FindChild("Engine2").animation.Play();
			PlayerObject.animation.Play();
			Gate.SetActive(true);
			Gate.transform.FindChild("LeftGate").animation.Play();
			Gate.transform.FindChild("RightGate").animation.Play();
			transform.FindChild("LevelPanel").gameObject.SetActive(false);
			// The chosen episode and level are kept in Constant so the scene loaded next can read
			// them.
			Constant.CURRENT_EP=Curr_Episode;
			Constant.CURRENT_LVL=Level;
			print("Current level : "+Constant.CURRENT_LVL);
			// Unity's Invoke calls the parameterless LoadLevel overload by name after 1.5 s, so
			// the takeoff sound and animations start before the scene changes.
			Invoke("LoadLevel", 1.5f);
		}
	}
	
	public void LoadLevel() {
		// The shield count is read from the purchase record each time a level starts.
		Constant.SHEILD_INVETORY_COUNT= PreferenceManager.GetWeaponBought(Constant.SecondaryWeapon.Shield.ToString());
		
		// Until the tutorial has been played, every level choice loads TutorialScene; otherwise
		// the scene name comes from the episode, e.g. episode 3 loads SceneEp3.
		if (!PreferenceManager.getHasTutorialPlayed()) {
			Application.LoadLevel("TutorialScene");
		} else {		
			Application.LoadLevel("SceneEp"+Constant.CURRENT_EP);
		}
	}
	
	public int getUserLevels(int epi) {
		// Three per episode, e.g. episode 2 gives 6.
		return epi * 3;
	}

	public int getUserStars(int level) {
		// level is the zero-based child index, so index 0 reads level 1 of the selected episode.
		return PreferenceManager.GetLevelCompleteStatus(selectedEpisode,level + 1);
	}
}
