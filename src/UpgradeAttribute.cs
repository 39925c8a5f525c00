/*
 * Sells levels of Attribute for coins, at a price that grows by a factor of 1.18 per level, and
 * shows owned levels as green bar segments. Start and each purchase compute the price from the
 * saved level. A purchase needs fewer than 23 levels and enough coins on the store's coin label;
 * otherwise the in-app screen opens.
 */
using UnityEngine;

public class UpgradeAttribute : MonoBehaviour {
	
	public Constant.Upgrades Attribute;
	private const double costMul = 1.18;
	public int CostInCoins;
	public GameObject UpgradeBar;
	public StoreMain storeView;
	int attributeValue;
	int currentCost;
	
	
	// Use this for initialization
	void Start () {
		attributeValue = PreferenceManager.GetUpgradeBought(Attribute.ToString());
		// Truncated to int, e.g. CostInCoins 100 at level 2 gives 100 × 1.3924 = 139.
		currentCost = (int)(CostInCoins*System.Math.Pow(costMul,attributeValue));
		transform.FindChild("CostText").GetComponent<TextMesh>().text=currentCost+"";
		// Colors the first attributeValue segments, stopping at the bar's child count.
		for (int i = 0; i < attributeValue && i<UpgradeBar.transform.childCount; i++) {		
			UpgradeBar.transform.GetChild(i).GetComponent<tk2dSprite>().spriteId = UpgradeBar.transform.GetChild(i).GetComponent<tk2dSprite>().GetSpriteIdByName("update-bar-green");
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void logUpgradesInFlurry() {
	}
	
	public void buyUpgradePressed() {
		// Level cap: no purchase once 23 levels are saved.
		if (PreferenceManager.GetUpgradeBought(Attribute.ToString())<23) {
			if (System.Convert.ToInt32(storeView.coinsText.text.ToString()) - currentCost>=0) {
				logUpgradesInFlurry();
					attributeValue=attributeValue+1;

					PreferenceManager.SetUpgradeBought(Attribute.ToString(),1);
					PreferenceManager.addCoins(-currentCost);
					storeView.updateCoins();
					
					// Colors the segment for the new level, e.g. child 2 on reaching level 3.
					UpgradeBar.transform.GetChild(attributeValue-1).GetComponent<tk2dSprite>().spriteId = UpgradeBar.transform.GetChild(attributeValue-1).GetComponent<tk2dSprite>().GetSpriteIdByName("update-bar-green");
					// Read back from preferences so the price and the bar follow the saved level.
					attributeValue = PreferenceManager.GetUpgradeBought(Attribute.ToString());
					currentCost = (int)(CostInCoins*System.Math.Pow(costMul,attributeValue));
					transform.FindChild("CostText").GetComponent<TextMesh>().text=currentCost+"";
					
			} else {
				storeView.gameObject.transform.parent.GetComponent<UIMainMenu>().showInAppScreen();
			}
		}
	}
}
