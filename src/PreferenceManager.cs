using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Saved progress. Every value is an integer kept as a string through SharedPrefHandler, so flags
/// are 0 or 1 and the sync with the sister game can keep the larger of two values.
/// </summary>
public static class PreferenceManager {
	private const string CASH = "Cash";
	private const string COINS = "Coins";
	private const string WEAPON = "Weapon_";
	private const string UPGRADE = "Upgrade_";
	private const string SELECTED_WEAPON = "SelectedWeapon";
	private const string EPISODE_UNLOCKED = "EpisodeUnlocked_";
	private const string LEVEL_STARS = "LevelStars_";
	private const string TUTORIAL_PLAYED = "TutorialPlayed";
	private const string ADS_REMOVED = "AdsRemoved";
	private const string LIKED_FB = "LikedFB";
	// Player health is 200 plus 10 per bought Health level; attack is 10, the bullets' demage in
	// Constant.bullets, plus 1 per bought Attack level.
	private const int BASE_HEALTH = 200;
	private const int HEALTH_STEP = 10;
	private const int BASE_ATTACK = 10;
	private const int ATTACK_STEP = 1;
	
	private static int getInt(string key) {
		return System.Convert.ToInt32(SharedPrefHandler.GetValueSelf(key, "0"));
	}
	
	private static void setInt(string key, int value) {
		SharedPrefHandler.SetValue(key, value.ToString());
	}
	
	public static int GetCash() {
		return getInt(CASH);
	}
	
	public static void addCash(int amount) {
		setInt(CASH, GetCash() + amount);
	}
	
	public static int GetCoins() {
		return getInt(COINS);
	}
	
	public static void addCoins(int amount) {
		setInt(COINS, GetCoins() + amount);
	}
	
	public static int GetWeaponBought(string weapon) {
		return getInt(WEAPON + weapon);
	}
	
	public static void SetWeaponBought(string weapon, int count) {
		setInt(WEAPON + weapon, GetWeaponBought(weapon) + count);
	}
	
	public static void SetWeaponConsumed(string weapon, int count) {
		setInt(WEAPON + weapon, GetWeaponBought(weapon) - count);
	}
	
	public static int GetUpgradeBought(string upgrade) {
		return getInt(UPGRADE + upgrade);
	}
	
	public static void SetUpgradeBought(string upgrade, int count) {
		setInt(UPGRADE + upgrade, GetUpgradeBought(upgrade) + count);
	}
	
	public static int GetSelectedWeapon() {
		return System.Convert.ToInt32(SharedPrefHandler.GetValueSelf(SELECTED_WEAPON, ((int)Constant.SecondaryWeapon.None).ToString()));
	}
	
	public static void SetSelectedWeapon(int weapon) {
		setInt(SELECTED_WEAPON, weapon);
	}
	
	public static bool getEpisodeUnlockedStatus(int episode) {
		return episode == 1 || getInt(EPISODE_UNLOCKED + episode) == 1;
	}
	
	public static void SaveEpisodeUnlocked(int episode) {
		setInt(EPISODE_UNLOCKED + episode, 1);
	}
	
	public static int GetLevelCompleteStatus(int episode, int level) {
		return getInt(LEVEL_STARS + episode + "_" + level);
	}
	
	/// <summary>
	/// Keeps the best result, so replaying a level for fewer stars changes nothing.
	/// </summary>
	public static void SaveLevelCompleteStatus(int episode, int level, int stars) {
		if (stars > GetLevelCompleteStatus(episode, level))
			setInt(LEVEL_STARS + episode + "_" + level, stars);
	}
	
	public static bool getHasTutorialPlayed() {
		return getInt(TUTORIAL_PLAYED) == 1;
	}
	
	public static void setTutorialPlayed() {
		setInt(TUTORIAL_PLAYED, 1);
	}
	
	public static bool getIsAdsRemoved() {
		return getInt(ADS_REMOVED) == 1;
	}
	
	public static void SaveIsAdsRemoved() {
		setInt(ADS_REMOVED, 1);
	}
	
	public static bool GetHasLikedFB() {
		return getInt(LIKED_FB) == 1;
	}
	
	public static void SetHasLikedFB() {
		setInt(LIKED_FB, 1);
	}
	
	public static int getUpgradedHealth() {
		return BASE_HEALTH + HEALTH_STEP * GetUpgradeBought(Constant.Upgrades.Health.ToString());
	}
	
	public static int getUpgradedAttack() {
		return BASE_ATTACK + ATTACK_STEP * GetUpgradeBought(Constant.Upgrades.Attack.ToString());
	}
	
	/// <summary>
	/// Every key kept, for the moves and copies between this game and its sister game.
	/// </summary>
	private static List<string> allKeys() {
		List<string> keys = new List<string> {CASH, COINS, SELECTED_WEAPON, TUTORIAL_PLAYED, ADS_REMOVED, LIKED_FB};
		foreach (string weapon in System.Enum.GetNames(typeof(Constant.SecondaryWeapon)))
			keys.Add(WEAPON + weapon);
		foreach (string upgrade in System.Enum.GetNames(typeof(Constant.Upgrades)))
			keys.Add(UPGRADE + upgrade);
		for (int episode = 1; episode <= 5; episode++) {
			keys.Add(EPISODE_UNLOCKED + episode);
			for (int level = 1; level <= Constant.LEVEL_PER_EPISODE; level++)
				keys.Add(LEVEL_STARS + episode + "_" + level);
		}
		return keys;
	}
	
	/// <summary>
	/// First run: takes every value the shared preferences hold into this game's own.
	/// </summary>
	public static void MovePlayerPrefsToUnityPrefs() {
		CopyPrefsFromTargetToSelf();
	}
	
	public static void CopyPrefsFromTargetToSelf() {
		foreach (string key in allKeys()) {
			string value = SharedPrefHandler.GetValueTarget(key, null);
			if (value != null)
				SharedPrefHandler.SetValue(key, value);
		}
	}
	
	/// <summary>
	/// Where both games hold a value, the larger one is kept.
	/// </summary>
	public static void CopyPrefsFromTargetToSelfWithConflictResolution() {
		foreach (string key in allKeys()) {
			string value = SharedPrefHandler.GetValueTarget(key, null);
			string own = SharedPrefHandler.GetValueSelf(key, null);
			if (value != null && (own == null || System.Convert.ToInt32(value) > System.Convert.ToInt32(own)))
				SharedPrefHandler.SetValue(key, value);
		}
	}
}
