/*
 * Moves the main menu between the start, episode select and store screens by playing animation
 * clips forward or backward, and records the active screen in currentScreen. The Escape key uses
 * that record: it closes the in-app view if it is open, otherwise it backs out to the start
 * screen, or quits from there. At start the class also sets up or hides ads. It passes purchase
 * events on to StoreMain so the store's balances stay current.
 */
using UnityEngine;

public class UIMainMenu : MonoBehaviour 
{
	enum Screens {
		START_MAIN,
		PLAY_SCREEN,
		STORE_SCREEN
	};

	public string[] EpisodeNames;
	public StoreMain storeView;
	public GameObject EpisodeTitle, LevelPanel, EpisodePanel, EpisodeBars;
	public GameObject InAppView;
	
	public Transform CharacterButtonsPanel;
	public Transform BottomBar;
	public Vector3 CharacterButtonsPanelStartPosition;
	public Vector3 BottomBarStartPosition;
	
	/// <summary>
	/// Read only by Update for Escape handling; each navigation handler sets it.
	/// </summary>
	Screens currentScreen = Screens.START_MAIN;
	int selectedEpisode=1;
	// Use this for initialization
	void Start () {
		
		
		CharacterButtonsPanelStartPosition = CharacterButtonsPanel.localPosition;
		BottomBarStartPosition = BottomBar.localPosition;
		Constant.SELECTED_SECONDARY_WEAPON = PreferenceManager.GetSelectedWeapon();
		// A one-time flag: the menu starts shifted 960 units on x to show the store, and the flag
		// is cleared so later loads open normally.
		if (Constant.ShowStoreOnMain) {
			transform.localPosition =new Vector3(960,0,0);
			Constant.ShowStoreOnMain=false;
			currentScreen = Screens.STORE_SCREEN;
		}
		if (Constant.isMusicEnabled) {
			Constant.pauseMenuMusic(false);
		}
		ShowAds();
	}
	
	/*********						Functionalities					***********/
	
	public void onPlayButtonPressed() {
		animation["OpenSelectEpisode"].time = 0;
		animation["OpenSelectEpisode"].speed=1f;
		animation.Play("OpenSelectEpisode");
		currentScreen = Screens.PLAY_SCREEN;
		
	}
	
	public void onPlayButtonPressedStore() {
		animation["StoreToPlayAnim"].time = 0;
		animation["StoreToPlayAnim"].speed=1f;
		animation.Play("StoreToPlayAnim");
		currentScreen = Screens.PLAY_SCREEN;
		
	}
	
	public void onMenuButtonPressedStore() {
		// Runs the store clip backwards from time 1 to return to the start view.
		animation["OpenStoreAnim"].time = 1;
		animation["OpenStoreAnim"].speed=-1f;
		animation.Play("OpenStoreAnim");
		currentScreen = Screens.START_MAIN;
		
	}
	
	public void onStoreButtonPressed() {
		animation["OpenStoreAnim"].time = 0;
		animation["OpenStoreAnim"].speed=1f;
		animation.Play("OpenStoreAnim");
		// Each time the store opens, it resets to its main view and weapon 1.
		storeView.resetState();
		currentScreen = Screens.STORE_SCREEN;
	}
	
	public void onMenuButtonPressed() {
		animation["OpenSelectEpisode"].time = 0.5f;
		animation["OpenSelectEpisode"].speed=-1f;
		animation.Play("OpenSelectEpisode");
		currentScreen = Screens.START_MAIN;
		
	}
	
	void Update () {

		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// The in-app view takes Escape first, so closing it does not also leave the current
			// screen.
			if (InAppView.activeSelf) {
				InAppView.SetActive(false);
			} else {
				switch (currentScreen) {
					case Screens.START_MAIN:
						Application.Quit();
						break;
					case Screens.PLAY_SCREEN:
						onMenuButtonPressed();
						break;
					case Screens.STORE_SCREEN:
						onMenuButtonPressedStore();
						break;
				}
			}
		}
	}
	
	public void showInAppScreen() {
		// The view drops its listeners when hidden, so the handler is added again here, once.
		InAppView.GetComponent<InAppScreenHandler>().UpdateCashAndCoins -= updateCashAndCoins;
		// Removing before adding keeps a single subscription, since OnEnable may already have
		// added this handler.
		InAppView.GetComponent<InAppScreenHandler>().UpdateCashAndCoins += updateCashAndCoins;
		InAppView.SetActive(true);
		
	}
	
	public void hideInAppScreen() {
		InAppView.SetActive(false);
	}
	
	public void RemoveAds() {
		PreferenceManager.SaveIsAdsRemoved();
		Constant.AdsRemoved=true;
		Constant.hideAdmob();
	}
	
	public void ShowAds() {
		// The saved flag picks one of two paths; in both, Constant.isLaunched makes the launch
		// content show once, and the flag is then cleared.
		Constant.AdsRemoved = PreferenceManager.getIsAdsRemoved();
		if (Constant.AdsRemoved) {
			Constant.hideAdmob();
			RemoveAds();
			if (Constant.isLaunched) {
				Constant.ShowPHContent("cp_game_launch");
				Constant.isLaunched=false;
			}
		}else {
			Constant.cacheChartBoostMoreApps();
			Constant.cacheChartBoost();
			Constant.initTapJoy();
			Constant.showAdmob();
			// Menu visits after the first show interstitials; the first visit after launch shows
			// launch content instead.
			if(!Constant.isLaunched) {
				Constant.showChartBoost();
				Constant.ShowMopubInterstitial();
			}else {
				Constant.showChartBoostMoreApps();
				Constant.ShowPHContent("game_launch");
				Constant.isLaunched=false;
			}
		}
	}
	
	public void adStatusReceived(bool adStatus) {
		if (adStatus) {
			RemoveAds();
		}
	}
	
	void OnEnable() {
		// These events hold this object, so OnDisable removes all three.
		InAppHandler.AdStatusRecieved +=adStatusReceived;
		InAppHandler.CashPurchased+=updateCash;
		InAppView.GetComponent<InAppScreenHandler>().UpdateCashAndCoins += updateCashAndCoins;
	}
	
	void OnDisable() {
		InAppHandler.CashPurchased-=updateCash;
		InAppHandler.AdStatusRecieved-=adStatusReceived;
		InAppView.GetComponent<InAppScreenHandler>().UpdateCashAndCoins -= updateCashAndCoins;
	}
	
	/// <summary>
	/// The purchased amount is not used; the label re-reads the stored cash.
	/// </summary>
	private void updateCash(int cash) {
		storeView.updateCash();
	}
	
	private void updateCashAndCoins() {
		storeView.updateCoins();
		storeView.updateCash();
	}
}
