/*
 * Scales the health and shield bars on x to current over max each frame, and shows shield and bomb
 * counts as text refreshed at Start and after use. The player field feeds bars and shields, while
 * Player fires the bomb.
 */
using UnityEngine;

public class HUDHandler : MonoBehaviour {

	public PlayerCollisionScript player;

	public GameObject healthBar;
	public GameObject sheildBar;
	public TextMesh sheildCount;
	public TextMesh bombCount;

	[SerializeField]
	private PlayerEntity Player;


	// Use this for initialization
	void Start () {
		updateSheildCount();
		updateBombText();
	}
	
	// Update is called once per frame
	void Update () {	

		// Nonpositive values show an empty bar instead of a negative scale; e.g. 30 of 120 health
		// gives 0.25.
		if (player.getCurrentHealth() <= 0)
		{
			healthBar.transform.localScale = new Vector3(0f, 1f, 1f);
		}
		else
		{
			healthBar.transform.localScale = new Vector3(player.getCurrentHealth() / player.getMaxHealth(), 1f, 1f);
		}

		//sheild
		if (player.getCurrentSheild() <= 0)
		{
			sheildBar.transform.localScale = new Vector3(0f, 1f, 1f);
		}
		else
		{
			sheildBar.transform.localScale = new Vector3(player.getCurrentSheild() / player.getMaxSheild(), 1f, 1f);
		}
	}




	/* Display the sheild count on the counter */
	public void updateSheildCount()
	{
		sheildCount.text = Constant.SHEILD_INVETORY_COUNT.ToString();
	}

	private void onSheildPressed()
	{		
		player.useSheildItem();
		updateSheildCount();
	}

	public void onBombPressed()
	{
		// A bomb fires only while the stored bought count is above zero; the label is reread after
		// consuming one.
		if (PreferenceManager.GetWeaponBought(Constant.SecondaryWeapon.Bomb.ToString()) > 0)		
		{
			PreferenceManager.SetWeaponConsumed(Constant.SecondaryWeapon.Bomb.ToString(), 1);				
			Constant.getSoundManager().playSound(Constant.Sounds.PLAYERDROPBOMB);		
			Player.fireBomb();
			updateBombText();
		}
	}

	private void updateBombText()
	{
		bombCount.text = PreferenceManager.GetWeaponBought(Constant.SecondaryWeapon.Bomb.ToString()) + "";
	}
}
