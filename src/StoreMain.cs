/*
 * Runs the store screen: a main view that switches to weapon or upgrade subviews, and a weapon
 * browser that pages through WeaponsDetail. For the current weapon the browser sets the labels,
 * the sprite and the buy button text. Weapons 1 to 5 are bought once and then selected, 6 and 7
 * are counted consumables, and 8 to 10 show as coming soon. A purchase compares the cash label
 * with the row's price, deducts the price through PreferenceManager and refreshes the label;
 * without enough cash it opens the in-app screen of the parent UIMainMenu.
 */
using UnityEngine;

public class StoreMain : MonoBehaviour 
{
	public GameObject StoreMainView,StoreWeapon,StoreUpgrades,WeaponView;
	public TextMesh coinsText,cashText;
	
	/// <summary>
	/// One row per weapon, {description, price as text}; row weaponIndex-1 belongs to the weapon
	/// whose Constant.SecondaryWeapon value is weaponIndex, e.g. index 2 uses row 1 and price 1600.
	/// </summary>
	string[,] WeaponsDetail = { {"An ideal sidekick for battling enemies","650"}, 
											{"Track and shoot enemies not in line"+System.Environment.NewLine+"of sight","1600"}, 
											{"Reinforced set of rockets to give"+System.Environment.NewLine+"enemies a tough battle","4000"}, 
											{"A laser beam tracking enemies all "+System.Environment.NewLine+"around","10000"}, 
											{"High power focused laser beam to"+System.Environment.NewLine+"pierce through enemy armours","25000"}, 
											{"Blow away all enemies visible. Damages"+System.Environment.NewLine+"boss slighty","75"}, 
											{"Protect yourself with some extra life","50"},
											{"SonicShot", "4000"}, {"Wingmen","6000"},
											{"TwinLaser","5000"}
										  };
	
	/// <summary>
	/// 1-based index of the weapon on display, kept between 1 and the row count by the next and
	/// previous handlers; resetState puts it back to 1.
	/// </summary>
	int weaponIndex=1;
	// Use this for initialization
	void Start () {
		Constant.SELECTED_SECONDARY_WEAPON = PreferenceManager.GetSelectedWeapon();
		loadWeaponDetails();
		updateCash();
		updateCoins();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void showWeaponsView() {
		StoreWeapon.SetActive(true);
		StoreMainView.SetActive(false);
	}
	
	public void showUpgradeView() {		
		StoreMainView.SetActive(false);
		StoreUpgrades.SetActive(true);
	}
	
	public void backFromUpgradeView() {
		StoreMainView.SetActive(true);
		StoreUpgrades.SetActive(false);
	}
	
	public void backFromWeaponsView() {
		StoreMainView.SetActive(true);
		StoreWeapon.SetActive(false);
	}
	
	public void weaponNextPressed() {
		// Browsing stops at the last row of WeaponsDetail.
		if (weaponIndex<WeaponsDetail.GetLength(0)) {
			weaponIndex++;
			loadWeaponDetails();
		}
	}
	
	/// <summary>
	/// Each call first shows the price labels again, since the coming-soon branch hides them, and
	/// clears the count label so that only consumables show one.
	/// </summary>
	void loadWeaponDetails() {
		
		WeaponView.transform.FindChild("CashText").gameObject.SetActive(true);
		WeaponView.transform.FindChild("CashIcon").gameObject.SetActive(true);
		
		WeaponView.transform.FindChild("WeaponImg").GetComponent<tk2dSprite>().spriteId = WeaponView.transform.FindChild("WeaponImg").GetComponent<tk2dSprite>().GetSpriteIdByName(((Constant.SecondaryWeapon) weaponIndex).ToString());
		WeaponView.transform.FindChild("WeaponText").GetComponent<TextMesh>().text = ((Constant.SecondaryWeapon) weaponIndex).ToString();
		WeaponView.transform.FindChild("WeaponDetails").GetComponent<TextMesh>().text = WeaponsDetail[weaponIndex-1,0];
		WeaponView.transform.FindChild("CashText").GetComponent<TextMesh>().text = WeaponsDetail[weaponIndex-1,1];
		WeaponView.transform.FindChild("WeaponCountText").GetComponent<TextMesh>().text = string.Empty;
		
		int countWeapon = PreferenceManager.GetWeaponBought(((Constant.SecondaryWeapon) weaponIndex).ToString());
		Debug.Log(PreferenceManager.GetWeaponBought(((Constant.SecondaryWeapon) weaponIndex).ToString()));
		
		// BtnSelected marks the weapon saved as the current selection.
		if (Constant.SELECTED_SECONDARY_WEAPON == weaponIndex)
			WeaponView.transform.FindChild("BtnSelected").gameObject.SetActive(true);
		else 
			WeaponView.transform.FindChild("BtnSelected").gameObject.SetActive(false);
		
		// Three groups by index: 1 to 5 read Select once owned and Buy before that, 6 and 7 always
		// read Buy and show a count, 8 and above hide the price and read Coming Soon.
		if (weaponIndex<6) {
			if (PreferenceManager.GetWeaponBought(((Constant.SecondaryWeapon) weaponIndex).ToString())>0) {
				WeaponView.transform.FindChild("BuyButton").FindChild("BuyText").GetComponent<TextMesh>().text = "Select";
			} else {
				WeaponView.transform.FindChild("BuyButton").FindChild("BuyText").GetComponent<TextMesh>().text = "Buy";
			}
		}	else if (weaponIndex<8) {
				WeaponView.transform.FindChild("WeaponCountText").GetComponent<TextMesh>().text = "You Have " + countWeapon + " " + ((Constant.SecondaryWeapon) weaponIndex).ToString() ;
				WeaponView.transform.FindChild("BuyButton").FindChild("BuyText").GetComponent<TextMesh>().text = "Buy";
			} else {
			WeaponView.transform.FindChild("CashText").gameObject.SetActive(false);
			WeaponView.transform.FindChild("CashIcon").gameObject.SetActive(false);
			WeaponView.transform.FindChild("BuyButton").FindChild("BuyText").GetComponent<TextMesh>().text = "Coming Soon";
		}
	}
	public void weaponPreviousPressed() {
		if (weaponIndex>1) {
			weaponIndex--;
			loadWeaponDetails();
		}
	}
	
	/// <summary>
	/// Called by UIMainMenu when the store opens, so each visit starts on the main view with weapon
	/// 1 and fresh balances.
	/// </summary>
	public void resetState() {
		StoreMainView.SetActive(true);
		StoreWeapon.SetActive(false);
		StoreUpgrades.SetActive(false);
		weaponIndex=1;
		loadWeaponDetails();
		updateCash();
		updateCoins();
	}
	
	public void buyWeaponPressed() {
		int countWeapon = PreferenceManager.GetWeaponBought(((Constant.SecondaryWeapon) weaponIndex).ToString());
		// An owned one-time weapon is selected and saved instead of bought again; the enum gets
		// weaponIndex-1, as in PlayScreen.Start.
		if (countWeapon>0 && weaponIndex<6) {
			Constant.SELECTED_SECONDARY_WEAPON = weaponIndex;
			Constant.secondaryWeaponType = (Constant.Player_Secondary_Weapon_Type) (weaponIndex-1);
			WeaponView.transform.FindChild("BtnSelected").gameObject.SetActive(true);
			PreferenceManager.SetSelectedWeapon(weaponIndex);
		} else if (System.Convert.ToInt32(cashText.text.ToString()) - System.Convert.ToInt32(WeaponsDetail[weaponIndex-1,1])>=0 && weaponIndex<8) {
				// A purchase needs the cash label minus the row's price to be zero or more, and an
				// index below 8. Example: label 1000 and price 1600 give -600, so the in-app
				// screen opens; the check reads the label, not stored cash.
				BuyWeapon(weaponIndex);
				if (weaponIndex<6) {
					WeaponView.transform.FindChild("BuyButton").FindChild("BuyText").GetComponent<TextMesh>().text = "Select";
				} else {
					// The count shown is the one read before buying, plus one.
					WeaponView.transform.FindChild("WeaponCountText").GetComponent<TextMesh>().text = "You Have " + (countWeapon+1) + " " +((Constant.SecondaryWeapon) weaponIndex) ;
				}
			} else {
				transform.parent.GetComponent<UIMainMenu>().showInAppScreen();
			}
	}
	
	void BuyWeapon(int weaponId) {
				// Subtracts the listed price and records one purchase, then refreshes the cash
				// label that later price checks read.
				PreferenceManager.addCash(-System.Convert.ToInt32(WeaponsDetail[weaponId-1,1]));
				PreferenceManager.SetWeaponBought(((Constant.SecondaryWeapon) weaponIndex).ToString(),1);
				updateCash();
	}
	
	public void updateCash() {
		cashText.text = PreferenceManager.GetCash().ToString();
	}
	
	public void updateCoins() {
		coinsText.text = PreferenceManager.GetCoins().ToString();
	}
}
