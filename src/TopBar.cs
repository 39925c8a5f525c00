/*
 * Handles top bar buttons: it slides the bar by playing one animation forward or backward and
 * swaps the arrow sprite, grants a one-time cash reward before opening a page, and forwards the
 * mute and purchase actions.
 */
using UnityEngine;

public class TopBar : MonoBehaviour {

	private bool isMute;

	public tk2dSprite slideInButton;

	private bool isTopBarVisible = true;

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {

		
	}

	public void OnSlideInButtonPressed()
	{
		// isTopBarVisible starts true, so the first press slides the bar out.
		if (!isTopBarVisible) {
			gameObject.animation["TopBarSlideIn"].time = 0.0f;
			gameObject.animation["TopBarSlideIn"].speed = 1.0f;
			gameObject.animation.Play();

			isTopBarVisible = true;

			slideInButton.spriteId = slideInButton.GetSpriteIdByName("multi-buttons-bg_arrow_right");
		} 
		else {
			// Starting at 0.8 with speed -1 plays the same clip backward.
			gameObject.animation["TopBarSlideIn"].time = 0.8f;
			gameObject.animation["TopBarSlideIn"].speed = -1.0f;
			gameObject.animation.Play();

			isTopBarVisible = false;

			slideInButton.spriteId = slideInButton.GetSpriteIdByName("multi-buttons-bg_arrow_left");
		}
	}

	public void OnHelpButtonPressed()
	{
	}

	public void OnFaceBookButtonPressed()
	{
		// The stored flag limits the reward to one grant; the page opens either way.
		if (!PreferenceManager.GetHasLikedFB())
		{

			PreferenceManager.addCash(Constant.FB_LIKE_CASH_REWARD);
			PreferenceManager.SetHasLikedFB();
		}

		Application.OpenURL("https://www.facebook.com/examplestudiopage");
	}

	public void OnCloseButtonPressed()
	{
		InAppHandler.Purchase_AdRemoval();
	}

	public void OnMuteButtonPressed()
	{
		Constant.handleSound();
	}
}
