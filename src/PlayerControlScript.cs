using UnityEngine;

/// <summary>
/// Dragging moves the player's ship, kept on screen. At the level's end it shows the complete or
/// the fail panel; a win saves the stars and adds the score to the coins.
/// </summary>
public class PlayerControlScript : TouchHandler {
	
	public GameObject ship;
	public GameObject LevelCompletePanel;
	public GameObject LevelFailPanel;
	public TextMesh StarsText;
	public TextMesh ScoreText;
	public bool isWon = false;
	
	void Start () {
		Constant.IS_LEVEL_COMPLETE_SCREEN_ACTIVE = false;
	}
	
	protected override void OnTouchStart(Vector3 tapPositon, ScreenTouchType touchType) {
	}
	
	protected override void OnTouchMoved(Vector3 tapPosition, Vector3 deltaMove, float duration, ScreenTouchType touchType) {
		if (Constant.isPaused() || Constant.IS_LEVEL_COMPLETE_SCREEN_ACTIVE)
			return;
		Vector3 move = ConvertScreenToWorld(tapPosition) - ConvertScreenToWorld(tapPosition - deltaMove);
		Vector3 pos = ship.transform.position + move;
		pos.x = Mathf.Clamp(pos.x, 0, Constant.SCREEN_WIDTH);
		pos.y = Mathf.Clamp(pos.y, 0, Constant.SCREEN_HEIGHT);
		ship.transform.position = pos;
	}
	
	protected override void OnTouchEnd(Vector3 tapPosition, float duration, ScreenTouchType touchType) {
	}
	
	public void showLevelFailCompleteScreen() {
		// The first result stands: a win or a loss that comes after it changes nothing.
		if (Constant.IS_LEVEL_COMPLETE_SCREEN_ACTIVE)
			return;
		Constant.IS_LEVEL_COMPLETE_SCREEN_ACTIVE = true;
		if (isWon) {
			int stars = Constant.getStars();
			int score = Constant.getScore() + Constant.getBossScore();
			PreferenceManager.SaveLevelCompleteStatus(Constant.CURRENT_EP, Constant.CURRENT_LVL, stars);
			PreferenceManager.addCoins(score);
			StarsText.text = stars + "";
			ScoreText.text = score + "";
			LevelCompletePanel.SetActive(true);
		} else {
			LevelFailPanel.SetActive(true);
		}
	}
	
	public void onMenuButtonPressed() {
		Application.LoadLevel("UIMain");
	}
	
	public void onStoreButtonPressed() {
		Constant.ShowStoreOnMain = true;
		Application.LoadLevel("UIMain");
	}
}
