/*
 * Holds game-wide enums, tuning numbers and mutable static state, plus helpers that read that
 * state. Level and boss health come from linear steps fixed at class initialization, then scaled
 * by the level passed in and, for normal health, by CURRENT_EP. Pause state lives in isPausedVar
 * and GAME_TIMESCALE, which pauseResumeGame flips together and which _sync and PauseRoutine poll
 * to hold coroutines. Score and stars come from the EnemyDeathCount and GroundEnemyCount counters.
 * Sound and ad helpers look up tagged scene objects when called, and ad calls are skipped while
 * AdsRemoved is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public static class Constant {
	public class TAGS {
		public TAGS() {
		}
		public static string BULLET_FACTORY = "BULLET_FACTORY";
	}
	/// <summary>
	/// Enums without explicit values number their entries from 0 in declaration order, so inserting
	/// an entry shifts every later value.
	/// </summary>
	public enum EnemyType {
		Prefab,
		Simple,
		FadeIn,
		Teleporter,
		Deformer,
		Combiner,
		Sucider,
		Tracker,
		MovingTracker,
		Bonus,
		Spawner
	}
	public enum EnemyMovePattern {
		Prefab,     // Just use the prefabs defined speed and rotation
		TopToDown,
		TopToDownLeft,
		TopToDownRight,
		DownToTop,
		LeftToRight,
		RightToLeft,
		DiagonalLeft,
		DiagonalRight,
		DiagonalLeftCurveOut,
		DiagonalRightCurveOut,
		Zigzag,
		ZigzagLeft,
		ZigzagRight,
		Box,
		BoxLeft,
		BoxRight,
		RandomWaypoint,
		NoMovement
	}
	/// <summary>
	/// Entries are 0 to 3, not the counts their names spell: casting Three to int gives 0.
	/// </summary>
	public enum GroupQuantity {
		Three,
		Four,
		Five,
		Six
	}
	#region --------------------------------------------------------GENERIC CONSTANTS
	public const int Rocket1_Damage = 25;
	public const int Rocket2_Damage = 35;
	public const int TrackerGun_Damage = 45;
	public const int Lazer_Damage = 65;
	public const int LazerTracker_Damage = 55;	
	public static float SCREEN_WIDTH = 480f;
	public static float SCREEN_HEIGHT = 800f;
	public static int RATE_US_CASH_REWARD = 50;
	public static int FB_LIKE_CASH_REWARD = 50;
	public static bool IS_LEVEL_COMPLETE_SCREEN_ACTIVE = false;
	public static bool IS_TUTORIAL_ACTIVE = false;
	public static string[,] bulletData = new string[,]{{"1","20","bullet","1"},{"2","40","bomb","2"}};
	public static string bullets = "{0:{id:0,Speed:10,demage:10,spriteName:\"bomb\",pattern:0},"//DEFAULT_BULLET,BULLET
											+ "1:{id:1,Speed:10,demage:10,spriteName:\"jet\",pattern:1},"//misisel
											+ "2:{id:2,Speed:10,demage:10,spriteName:\"bomb\",pattern:2},"//LASER
											+ "3:{id:3,Speed:10,demage:10,spriteName:\"bomb\",pattern:0},"//LRTD
											+ "4:{id:4,Speed:10,demage:10,spriteName:\"bomb\",pattern:0}}"; //RADIUS
	///ENEMIES DATA/////
	//NO MOVEMENT,TELEPORTER
	//HELI SIMiLE, B2,B3,JET, LASERSATELITE
	//TANKS,ANTIAIRCRAFT GUN, BOAT,CARRIER,BOATSSSS
	public static string units = "{0:{id:0,name:\"apache\",theater:0,Speed:10,health:100,dafaultBullet:1}"//AIR
										+ "{1:{id:0,name:\"apache\",theater:0,Speed:10,health:100,dafaultBullet:1}" //GROUND
										+ "{2:{id:0,name:\"apache\",theater:0,Speed:10,health:100,dafaultBullet:1}" //SEA
										+ "{3:{id:0,name:\"apache\",theater:0,Speed:10,health:100,dafaultBullet:1}" //TELEPORTER
										+ "{4:{id:0,name:\"apache\",theater:0,Speed:10,health:100,dafaultBullet:1}}"; //BOSS

	/// <summary>
	/// Wraps every bare key in quotes, parses the text and builds one BulletMetaInfo per top-level
	/// entry, keyed by the entry name read as an int. For example `{0:{id:0,` becomes
	/// `{"0":{"id":0,` before parsing, and entry "3" is stored under key 3.
	/// </summary>
	public static Dictionary<int, DTO.BulletMetaInfo> parseJsonToBulletsData(string json) {
		// The keys in the bullets text are not quoted, which JSON needs.
		LitJson.JsonData data = LitJson.JsonMapper.ToObject(System.Text.RegularExpressions.Regex.Replace(json, @"([{,])\s*(\w+)\s*:", "$1\"$2\":"));
		Dictionary<int, DTO.BulletMetaInfo> bulletsData = new Dictionary<int, DTO.BulletMetaInfo>();
		foreach (string key in data.Keys) {
			LitJson.JsonData bullet = data[key];
			// The pattern number is cast straight to Bullet_Pattern, so 0 reads as STRAIGHT and 2
			// as FOLLOW. Two entry names that convert to the same int make Add throw.
			bulletsData.Add(System.Convert.ToInt32(key), new DTO.BulletMetaInfo((int)bullet["id"], (int)bullet["Speed"], (int)bullet["demage"], (string)bullet["spriteName"], (Bullet_Pattern)(int)bullet["pattern"]));
		}
		return bulletsData;
	}
	public enum PICK_UP {
		RATE_OF_FIRE,
		BULLET_COUNT,
		FIRE_PATTERN,
		HEALTH_REFILL,
		BULLET_SPEED,
		WAVE_MAGNITUDE,
		NONE
	}
	public enum EnemyLocation {                      // Where will the enemy be spawned from
		GROUND,
		AIR,
		SEA
	}
	public enum Theater {
		AIR,LAND,SEA
	}
	public enum BosssGateType{
		Left, Right, Center
	}
	/// <summary>
	/// Numbered from 1, so each weapon's value is one more than its namesake in
	/// Player_Secondary_Weapon_Type, which starts at 0 (RocketI is 1, Rocket1 is 0). An integer
	/// cast between the two enums therefore shifts the weapon.
	/// </summary>
	public enum SecondaryWeapon {
		RocketI = 1,
		TrackerGun = 2,
		RocketII = 3,
		LaserTracker = 4,
		Laser = 5,
		Bomb = 6,
		Shield = 7,
		SonicShot = 8,
		Wingmen = 9,
		TwinLaser = 10,
		None = 11
	}
	public enum Upgrades {
		Attack = 1,
		FireSpeed = 2,
		Health = 3,
		Speed = 4,
		Regeneration = 5,
		None = 6
	}
	public enum Player_Sheild_Type {
		Shield1,
		Shield2,
		Shield3,
		Shield4
	}
	public static float MIN_HEALTH = 20;    
	public static float MAX_HEALTH = 250f;
	   public static int TOTAL_LEVELS = 50;
	/// <summary>
	/// Static initializers run in text order, so this reads the three fields above: (250 - 20) / 50
	/// = 4.6. It is computed once; later changes to those fields don't update it, and moving this
	/// line above them would read them before they are set.
	/// </summary>
	public static float HEALTH_STEP = ((MAX_HEALTH-MIN_HEALTH)/TOTAL_LEVELS);
	#region --------------------------------------------------------EPISODES & LEVEL RELATED CONSTANTS
	public static int TOTAL_ENVIRONMENT = 8;
	#endregion
	#endregion
	public static string TAG_GROUND = "ground";
	public static string TAG_SEA = "sea";
	public static string TAG_CARRIER = "carrier";
	public static string TAG_TOWER = "tower";
	public static string TAG_PLAYER = "Player";
	public static float BOSS_STOPTIME = 8f;
	public static int CURRENT_EP = 1;
	public static int CURRENT_LVL = 1;
	public static int LEVEL_PER_EPISODE = 10;
	public static float BOSS_MIN_HEALTH = 100f;
	public static float BOSS_MAX_HEALTH = 1100f;
	public static int SELECTED_SECONDARY_WEAPON = 0;
	/// <summary>
	/// (1100 - 100) / 10 = 100 health per level, fixed at class initialization like HEALTH_STEP.
	/// </summary>
	public static float BOSS_HEALTH_STEP = ((BOSS_MAX_HEALTH - BOSS_MIN_HEALTH)/LEVEL_PER_EPISODE);
	
	public static int BestPerformancePercentage = 80;	
	public static int MediumPerformancePercentage = 60;
	public static float MAX_PLAYER_SHEILD = 100;
	public static Player_Sheild_Type selectSheild = Player_Sheild_Type.Shield3;
	
	public static Player_Secondary_Weapon_Type secondaryWeaponType = Player_Secondary_Weapon_Type.None;
	public enum Player_Secondary_Weapon_Type {
		Rocket1,
		TrackerGun,
		Rocket2,
		LazerTracker,
		Lazer,
		Bomb,
		Shield,
		SonicShot,
		Wingmen,
		TwinLaser,
		None
	}
	public static bool isPausedVar = false;
	public static float GAME_TIMESCALE = 1f;
	
	/// <summary>
	/// Returns a coroutine for the caller to yield on while paused. It returns null when not paused
	/// or when the object is inactive, because Unity cannot start a coroutine on an inactive
	/// object. Yielding null waits one frame.
	/// </summary>
	public static UnityEngine.Coroutine _sync(MonoBehaviour onBehaviour) {
		if (GAME_TIMESCALE == 1)
			return null;
		if (!onBehaviour.gameObject.activeInHierarchy)
			return null;
		return onBehaviour.StartCoroutine(PauseRoutine());
	}
	/// <summary>
	/// Polls once per physics step until GAME_TIMESCALE is back to 1, then waits for the end of
	/// that frame before finishing.
	/// </summary>
	public static IEnumerator PauseRoutine() {
		while(GAME_TIMESCALE != 1) {
			yield return new WaitForFixedUpdate();
		}
		yield return new WaitForEndOfFrame();		
	}	
	public static bool isPaused() {		
		return isPausedVar;	
	}
	/// <summary>
	/// Sets GAME_TIMESCALE from the new flag, 0 when paused and 1 otherwise, so _sync and
	/// PauseRoutine see the same state as isPaused. Returns the new paused flag.
	/// </summary>
	public static bool pauseResumeGame() {
		isPausedVar = !isPausedVar;	
		GAME_TIMESCALE = (isPausedVar) ? 0 : 1;
		return isPausedVar;
	}	
	public static int getScore() {
		return (int)EnemyDeathCount;
	}
	/// <summary>
	/// Depends on the episode only: episode 3 gives 15000 at any level.
	/// </summary>
	public static int getBossScore() {
		return 5000*CURRENT_EP;
	}
	public static int getPlayerHealth() {
		return PreferenceManager.getUpgradedHealth();
	}
	/// <summary>
	/// Level 3 in episode 1 gives 20 + 4.6 × 3 = 33.8. Level 3 in episode 2 gives 20 + 4.6 × 4 =
	/// 38.4.
	/// </summary>
	public static float getHealth(int pLevelNumber) {
		return MIN_HEALTH + (HEALTH_STEP * (pLevelNumber + CURRENT_EP -1));
	}
	/// <summary>
	/// Ignores the episode: level 4 gives 100 + 100 × 4 = 500.
	/// </summary>
	public static float getBossHealth(int pLevelNumber) {
		return BOSS_MIN_HEALTH + (BOSS_HEALTH_STEP * pLevelNumber);
	}
	public static int SHEILD_INVETORY_COUNT {
		get {
			return PreferenceManager.GetWeaponBought(Player_Secondary_Weapon_Type.Shield.ToString());
		}
		// Assigning passes the bought count minus the assigned value to SetWeaponConsumed, so 5
		// bought and 2 assigned consumes 3 and stores 2. The getter reads only the bought count.
		set {           
			int count = PreferenceManager.GetWeaponBought(Player_Secondary_Weapon_Type.Shield.ToString()) - value;
			Debug.Log(count.ToString());
			PreferenceManager.SetWeaponConsumed(Player_Secondary_Weapon_Type.Shield.ToString(),count);
		}
	}
	
	/// <summary>
	/// Looks up the tagged object on every call and returns null when it is absent or lacks the
	/// component.
	/// </summary>
	public static FlurryManager getFlurryManager() {
		GameObject go = GameObject.FindGameObjectWithTag("Flurry");
		if(null != go && null != go.GetComponent<FlurryManager>()) {
			return go.GetComponent<FlurryManager>();
		}
		return null;
	}
	/// <summary>
	/// Both counters are floats, so the division keeps fractions: 8 kills of 10 is 80% and 3 stars,
	/// 7 of 10 is 70% and 2 stars, and 5 of 10 is 1 star. With both counters at 0 the result is
	/// NaN, which fails both checks and gives 1 star.
	/// </summary>
	public static int getStars() {
		int stars=0;		
		float percentage = (EnemyDeathCount/GroundEnemyCount*100f);
		if(percentage>=BestPerformancePercentage) {
			stars = 3;
		}else if(percentage>=MediumPerformancePercentage) {
			stars = 2;
		}else {
			stars = 1;
		}
		return stars;
	}
	#region --------------------------------OPTIONS MENU BUTTTON ACTION
	/// <summary>
	/// Read by getScore and getStars. As static fields they keep their values across scene loads
	/// unless reassigned.
	/// </summary>
	public static float GroundEnemyCount = 0f;
	public static float EnemyDeathCount = 0f;
	public static bool isMusicEnabled = true;
	
	public static bool AdsRemoved = false;
	public static bool TAPJOY_INIT = false;
	/// <summary>
	/// Toggles isMusicEnabled and the music, where the scene has it, together. Pause keeps the
	/// playback position, so Play resumes from it.
	/// </summary>
	public static void handleSound() {
		GameObject musicObject = GameObject.FindGameObjectWithTag(TAG_BGMUSIC); 
		if(isMusicEnabled) {
			isMusicEnabled = false;
			if(null != musicObject)
				musicObject.audio.Pause();
		}else {
			isMusicEnabled = true;
			if(null != musicObject)
				musicObject.audio.Play();
		}
	}
	/// <summary>
	/// True pauses and false resumes, each only when needed; the isPlaying check stops Play from
	/// restarting a source that is already playing. Does nothing when no BGMusic-tagged object
	/// exists.
	/// </summary>
	public static void pauseMenuMusic(bool flag) {
		GameObject musicObject = GameObject.FindGameObjectWithTag(TAG_BGMUSIC);
		if(null == musicObject)
			return;
		if(flag) {
			if(musicObject.audio.isPlaying)
				musicObject.audio.Pause();
		}else if(!musicObject.audio.isPlaying) {
			musicObject.audio.Play();
		}
	}
	#endregion		
	public class CostAndPricing {
		public CostAndPricing() {
		}
		public static int EPISODE_UNLOCK_COST_CASH = 1000;
	}	
	#region --------------------------------sound resource
	public enum Sounds {
		PLAYERHIT, PLAYERSHIELDHIT, PLAYERDIE, PLAYERDROPBOMB, PLAYERPICKUPSOUND,
		BOSSEXPLODE,BOSSHIT, 
		FIRELAZER,FIRE1, FIRE2,FIRE3,FIRE4,ENEMYDIE
	}
	private static SoundManagerScript soundManager;
	public const string TAG_BGMUSIC = "BGMusic";
	public const string TAG_SOUNDMANAGER = "SoundManager";
	/// <summary>
	/// Caches the first component found. Unity's null check treats a destroyed object as null, so a
	/// later call after that object is gone looks it up again.
	/// </summary>
	public static SoundManagerScript getSoundManager() {
		if(null == soundManager)
			soundManager = GameObject.FindGameObjectWithTag(TAG_SOUNDMANAGER).GetComponent<SoundManagerScript>();
		return soundManager;
	}
	#endregion
	#region --------------------------------Bullets & chart refined
	public enum Bullets {
		DEFAULT_BULLET,MISSIEL,LASER
	}
	/// <summary>
	/// Returns radians in [-π, π], measured against the +x axis on the way from startVect to
	/// destVect. For example, dest (1,1) from (0,0) gives π/4, and straight up gives π/2.
	/// </summary>
	public static float getAngle(Vector2 destVect , Vector2 startVect) {
		float deltaX = destVect.x - startVect.x;
		float deltaY = destVect.y - startVect.y;
		return Mathf.Atan2(deltaY,deltaX);
	}
	/// <summary>
	/// Maps each sprite to a fixed id; an out-of-range value falls back to 1, the same id as
	/// Rocket.
	/// </summary>
	public static int getBulletSpriteId(BulletSprite mBulletSprite) {
		switch (mBulletSprite) {
		case BulletSprite.Rocket:
			return 1;			
		case BulletSprite.YellowBullet:
			return 7;			
		case BulletSprite.LaserShotGreen:
			return 9;			
		case BulletSprite.LaserShotRed:
			return 8;			
		case BulletSprite.Laser:
			return 10;			
		case BulletSprite.Boss_BackMidFireBall:
			return 14;			
		case BulletSprite.Boss_FrontFireball:
			return 13;			
		case BulletSprite.Boss_FrontMidFireball:
			return 12;			
		case BulletSprite.Boss_BarrelFireball	:
			return 11;		
		case BulletSprite.Fire1:
			return 18;
		case BulletSprite.Fire2:
			return 19;
		case BulletSprite.Fire3:
			return 16;
		case BulletSprite.Fire4:
			return 17;
		case BulletSprite.Boss5Lazer:
			return 26;
		default:
			return 1;
		}
	}
	public enum BulletSprite {
		Rocket,YellowBullet,LaserShotGreen,
		LaserShotRed,Laser,
		Boss_BackMidFireBall,
		Boss_FrontFireball,
		Boss_FrontMidFireball,
		Boss_BarrelFireball,
		Fire1,Fire2,Fire3,Fire4,
		Boss5Lazer
	}
	public enum BulletDamageIntensity {
		Low,Medium,High,Extreme
	}
	/// <summary>
	/// Each step doubles the damage: Low 1, Medium 2, High 4, Extreme 8. Out-of-range values give
	/// 1.
	/// </summary>
	public static int getBulletDamage(BulletDamageIntensity mBulletDamage) {
		switch (mBulletDamage) {
		case BulletDamageIntensity.Low:
			return 1;
		case BulletDamageIntensity.Medium:
			return 2;
		case BulletDamageIntensity.High:
			return 4;
		case BulletDamageIntensity.Extreme:
			return 8;
		default:
			return 1;
		}
	}
	
	//new bulltelet system
	public enum Bullet_Pattern       
	{
			STRAIGHT,
			CIRCULAR,
			FOLLOW,
			SPIRAL,
			WAVE,
			CLUSTER,
			LASER
	};
	public enum Bomb_Type       
	{
			RADIUS,
			STRAIGHT,
			LRTD
	}
	#endregion
	
	public enum Boss3Parts
	{
		LeftClaw,
		RightClaw,
		Tail
	}
	public static bool isLaunched = true;
	public static bool isBannerLoaded = false;
	//    &#9837; Chartboost Credentials
	public const string CB_APPID = "YOUR_CHARTBOOST_APP_ID";
	public const string CB_APPSIGNATURE = "YOUR_CHARTBOOST_APP_SIGNATURE";
	
	public static string APP_URL 		= "amzn://apps/android?p=com.example.game";
	
	public static bool showInterstatialWhenLoaded= false;
	public static int TEMP_EPI = 1;
	public static int TEMP_LVL = 1;
	
	
	public static bool ShowStoreOnMain = false;
	public static float SUICIDER_HIT_DAMAGE = 30;
	public static float NORMALENEMY_HIT_DAMAGE = 5;
	public static float BOMB_DAMAGE = 50;
	#region ++++++++++++++++++++++++++++ADMOB++++++++++++++++++++++++++++++++++++++++++
	public static void loadBanner() {
	}
	public static void showAdmob() {
	}
	public static void hideAdmob() {
	}
	#endregion	
	#region ++++++++++++++++++++++++++++MOPUB++++++++++++++++++++++++++++++++++++++++++
	public const string MP_BannerAd = "YOUR_MOPUB_BANNER_AD_UNIT_ID";
	public const string MP_AllInterstitial = "YOUR_MOPUB_INTERSTITIAL_AD_UNIT_ID";
	public const string MP_VIDEO = "YOUR_MOPUB_VIDEO_AD_UNIT_ID";
	/// <summary>
	/// Requests a new interstitial only when ads are not removed and the manager does not report
	/// one as ready.
	/// </summary>
	public static void LoadMopubInterstitial() {
		if(!AdsRemoved) {
			if (MoPubManager.INTERSTITIAL_AD_STATE != MoPubManager.INTERSTITIAL_STATES.READY)
				MoPubAndroid.requestInterstitialAd(MP_AllInterstitial,string.Empty);
			else
				Debug.Log("Interstitial is already loaded");
		}						
	}
	/// <summary>
	/// Sends the TAG_MOPUB content request, shows the interstitial if ready, then calls
	/// LoadMopubInterstitial for the next one. Any exception, such as a missing
	/// UpsightManager-tagged object, is swallowed and skips the remaining steps.
	/// </summary>
	public static void ShowMopubInterstitial() {
		if(!AdsRemoved) {
			try {
				GameObject.FindGameObjectWithTag("UpsightManager").GetComponent<UpsightAdmanager>().SendContentRequest(Constant.TAG_MOPUB);
				if (MoPubManager.INTERSTITIAL_AD_STATE == MoPubManager.INTERSTITIAL_STATES.READY)
					MoPubAndroid.showInterstitialAd(MP_AllInterstitial);
				else
					Debug.Log("Interstitial is not ready");	
				LoadMopubInterstitial();
			}catch {}
		}
	}
	#endregion		
	#region ------------------------------------------CONSTANTS TO BE SENT TO UPSIGHT WITH JSON
	
	#endregion
	public const string TAG_MOPUB = "mopub";
	#region ++++++++++++++++++++++++++++UPSIGHT++++++++++++++++++++++++++++++++++++++++++
	public const string PH_MOREGAMES = "more_games";
	public const string PH_GAMELAUNCH = "game_launch";
	public const string PH_GAMERESUME = "game_resume";
	public const string PH_MAINMENU = "main_menu";
	
	public const string PH_GAMELAUNCH_CP = "cp_game_launch";
	public const string PH_GAMERESUME_CP = "cp_game_resume";
	
	/// <summary>
	/// Skipped while AdsRemoved is true. Otherwise it logs the tag and forwards it to the component
	/// on the UpsightManager-tagged object.
	/// </summary>
	public static void ShowPHContent(string tag) {                    
		if(!AdsRemoved) {
			Debug.Log("showing PH tag : " + tag);
			GameObject.FindGameObjectWithTag("UpsightManager").GetComponent<UpsightAdmanager>().SendContentRequest(tag);
		}
	}	
	#endregion
	#region ++++++++++++++++++++++++++++TAPJOY++++++++++++++++++++++++++++++++++++++++++
	public const string TAPJOY_APP_SECRET_KEY = "YOUR_TAPJOY_SECRET_KEY";
	public const string TAPJOY_APP_ID = "YOUR_TAPJOY_APP_ID";
	public const int P_ANDROID = 0;
	public const int P_AMAZON = 1;
	/// <summary>
	/// Fixed at compile time to one of the two platform values above.
	/// </summary>
	public const int PLATFORM = P_ANDROID;
	/// <summary>
	/// Connects only while ads are not removed, so setting AdsRemoved beforehand prevents the
	/// connection.
	/// </summary>
	public static void initTapJoy() {
		if(!AdsRemoved) {
			TapjoyPluginAndroid.RequestTapjoyConnect(TAPJOY_APP_ID,TAPJOY_APP_SECRET_KEY);
		}
	}		
	#endregion
	#region ++++++++++++++++++++++++++++CHARTBOOST++++++++++++++++++++++++++++++++++++++++++
	public static void cacheChartBoostMoreApps() {
	}
	public static void showChartBoostMoreApps() {
	}
	public static void cacheChartBoost() {
		if(!AdsRemoved) {
		}
	}
	public static void showChartBoost() {
		if(!AdsRemoved) {
		}
	}
	#endregion
	

	
	
}
