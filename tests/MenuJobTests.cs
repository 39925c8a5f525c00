/*
 * Drives the splash and main menu one scenario per test. Each test calls Play.Start for a fresh
 * game, then feeds waits, button presses and keys through Play.Run. It then reads back the log,
 * saved preferences, the loaded scene, texts, sprite names and animation speeds. Most tests wait
 * 0.5 seconds before pressing anything. Cash, coins and progress are set straight through
 * PreferenceManager between commands to reach the case under test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The jobs that run in the splash and the menu, one test each.</summary>
public class MenuJobTests
{
    /// <summary>
    /// GameObject.Find returns only active objects, so a non-null result means the object exists
    /// and is active.
    /// </summary>
    static bool Active(string path) { return Play.Find(path) != null; }

    /// <summary>
    /// Transform.FindChild also reaches inactive children, so this can read activeSelf on hidden
    /// stars and lock icons that Active could not find.
    /// </summary>
    static bool ChildActive(string parent, string path) { return Play.Find(parent).transform.FindChild(path).gameObject.activeSelf; }

    /// <summary>
    /// After start-up the frame rate is 60 and the ad and analytics calls are in the log. The
    /// first-run marker and the revision timestamp are saved, and UIMain is loaded with BGMusic
    /// playing.
    /// </summary>
    [Fact]
    public void StartUpAsksForAnAdKeepsTheSyncStampAndOpensTheMenuWithMusic()
    {
        Play.Start();
        Assert.Equal(60, Application.targetFrameRate);
        Assert.Contains("[MoPub] reportApplicationOpen", Play.Log);
        Assert.Contains("[MoPub] requestInterstitialAd", Play.Log);
        Assert.Contains("[Upsight] requestAppOpen", Play.Log);
        Assert.Equal("INITIALIZED", Engine.Prefs["INITIALIZE_FROM_PLAYER_PREFS"]);
        Assert.True(Engine.Prefs.ContainsKey("TIMESTAMP_FOR_REVISIONS"));
        Assert.Equal("UIMain", Engine.LoadedScene);
        Assert.True(Play.Playing("BGMusic"));
    }

    [Fact]
    public void ComingBackFromTheBackgroundReportsAnAppOpen()
    {
        Play.Start();
        Play.Run("background");
        // Splitting on the text gives one more piece than there are matches, so 2 means one
        // request at start and one more after the background command.
        Assert.Equal(2, Play.Log.Split("[Upsight] requestAppOpen").Length - 1);
    }

    [Fact]
    public void MainMenuSwitchesScreensAsksForAdsAndEscapeGoesBackThenQuits()
    {
        Play.Start();
        Play.Run("wait 0.5");
        Assert.Contains("[Tapjoy] RequestTapjoyConnect", Play.Log);
        Assert.Contains("[Upsight] sendContentRequest game_launch", Play.Log);
        // The menu's screens share one Animation: speed 1 plays a clip forward to open a screen,
        // and -1 plays it backwards to close it.
        Animation menu = Play.Find("UIMainMenu").animation;
        Play.Run("press UIMainMenu onPlayButtonPressed");
        Assert.Equal(1, menu["OpenSelectEpisode"].speed);
        Play.Run("key escape");
        Assert.Equal(-1, menu["OpenSelectEpisode"].speed);
        Play.Run("press UIMainMenu onStoreButtonPressed");
        Assert.Equal(1, menu["OpenStoreAnim"].speed);
        Play.Run("key escape");
        Assert.Equal(-1, menu["OpenStoreAnim"].speed);
        Play.Run("press UIMainMenu showInAppScreen", "key escape");
        // The first escape closes only the in-app screen; quitting takes a second escape at the
        // menu.
        Assert.False(Active("InAppView"));
        Assert.False(Engine.QuitRequested);
        Play.Run("key escape");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void RemovedAdsAreNotAskedForOnTheMenu()
    {
        Play.Start();
        // The flag is saved before the 0.5 second wait, after which the menu test sees the Tapjoy
        // and Upsight requests.
        PreferenceManager.SaveIsAdsRemoved();
        Play.Run("wait 0.5");
        Assert.True(Constant.AdsRemoved);
        Assert.DoesNotContain("RequestTapjoyConnect", Play.Log);
        Assert.DoesNotContain("sendContentRequest", Play.Log);
    }

    [Fact]
    public void EpisodesBrowseWithGatesAndUnlockForTheirCostInCash()
    {
        Play.Start();
        Play.Run("wait 0.5", "press UIMainMenu onPlayButtonPressed");
        Assert.Equal("Episode1", Play.Text("PlayScreen/EpisodeTitle"));
        // Five presses from Episode1 still show Episode5 at the end.
        for (int episode = 2; episode <= 6; episode++)
            Play.Run("press PlayScreen onNextEpisodeButtonPressed");
        Assert.Equal("Episode5", Play.Text("PlayScreen/EpisodeTitle"));
        // Changing episode plays the gate's door clip backwards. After 1.6 seconds it runs forward
        // again, and the new episode's background and bars show.
        Assert.Equal(-1, Play.Find("Gate/LeftGate").animation["DoorOpenAnim"].speed);
        Play.Run("wait 1.6");
        Assert.Equal(1, Play.Find("Gate/LeftGate").animation["DoorOpenAnim"].speed);
        Assert.Equal("Episode5", Play.SpriteName("EpisodePanel/EpisodeBG"));
        Assert.True(Active("PlayScreen/EpisodeBars"));
        // Three steps back from Episode5 reach Episode2, still locked, whose unlock panel asks
        // 1800.
        for (int i = 0; i < 3; i++) Play.Run("press PlayScreen onPreviousEpisodeButtonPressed");
        Play.Run("wait 1.6", "press PlayScreen showUnlockEpisodePanel");
        Assert.Contains("1800", Play.Text("UnlockEpisodePanel/UnlockEpText"));
        // With no cash, unlocking opens the in-app screen and leaves the episode locked. With
        // exactly 1800 it unlocks, takes all 1800 and hides the panel.
        Play.Run("press PlayScreen onUnlockEpisodePressed");
        Assert.True(Active("InAppView"));
        Assert.False(PreferenceManager.getEpisodeUnlockedStatus(2));
        Play.Run("press InAppView BackButtonPressed");
        PreferenceManager.addCash(1800);
        Play.Run("press PlayScreen onUnlockEpisodePressed");
        Assert.True(PreferenceManager.getEpisodeUnlockedStatus(2));
        Assert.Equal(0, PreferenceManager.GetCash());
        Assert.False(Active("UnlockEpisodePanel"));
    }

    [Fact]
    public void LevelsShowStarsUpToTheFirstUnplayedAndLeadToTheTutorialFirst()
    {
        Play.Start();
        // Three stars on level 1 and two on level 2 make level 3 the first unplayed level, so
        // level 3 is open while level 4 stays locked.
        PreferenceManager.SaveLevelCompleteStatus(1, 1, 3);
        PreferenceManager.SaveLevelCompleteStatus(1, 2, 2);
        Play.Run("wait 0.5", "press UIMainMenu onPlayButtonPressed", "press PlayScreen onSelectEpisodeButtonPressed");
        Assert.True(ChildActive("LevelPanel", "1/Stars/Star3"));
        Assert.True(ChildActive("LevelPanel", "2/Stars/Star2"));
        Assert.False(ChildActive("LevelPanel", "2/Stars/Star3"));
        Assert.False(ChildActive("LevelPanel", "3/levelLocked"));
        Assert.True(ChildActive("LevelPanel", "4/levelLocked"));
        // Pressing the locked level leaves UIMain loaded, while the open level goes to the
        // tutorial because it has not been played.
        Play.Run("press LevelPanel/4 onLevelButtonPressed", "wait 2");
        Assert.Equal("UIMain", Engine.LoadedScene);
        Play.Run("press LevelPanel/3 onLevelButtonPressed", "wait 2");
        Assert.Equal("TutorialScene", Engine.LoadedScene);

        // A fresh start through Play.StartLevel marks the tutorial played, so level 3 of episode 1
        // loads SceneEp1 and sets the current level.
        Play.Start();
        Play.StartLevel(1, 3);
        Assert.Equal("SceneEp1", Engine.LoadedScene);
        Assert.Equal(3, Constant.CURRENT_LVL);
    }

    [Fact]
    public void StoreSellsAndSelectsWeaponsShowsComingSoonAndSendsTheShortToTheInAppScreen()
    {
        Play.Start();
        PreferenceManager.addCash(2000);
        // With 2000 cash, RocketI costs 650: buying leaves 1350 and turns the button into Select,
        // and a second press selects it.
        Play.Run("wait 0.5", "press UIMainMenu onStoreButtonPressed", "press StoreMain showWeaponsView");
        Assert.Equal("RocketI", Play.Text("WeaponView/WeaponText"));
        Assert.Equal("650", Play.Text("WeaponView/CashText"));
        Play.Run("press StoreMain buyWeaponPressed");
        Assert.Equal("1350", Play.Text("StoreMain/cashText"));
        Assert.Equal("Select", Play.Text("BuyButton/BuyText"));
        Play.Run("press StoreMain buyWeaponPressed");
        Assert.True(Active("WeaponView/BtnSelected"));
        Assert.Equal((int)Constant.SecondaryWeapon.RocketI, PreferenceManager.GetSelectedWeapon());
        // Five steps on reach the Bomb, a counted item: one buy adds one bomb and takes 75, from
        // 1350 to 1275.
        for (int i = 0; i < 5; i++) Play.Run("press StoreMain weaponNextPressed");
        Assert.Equal("Bomb", Play.SpriteName("WeaponView/WeaponImg"));
        Play.Run("press StoreMain buyWeaponPressed");
        Assert.Equal("You Have 1 Bomb", Play.Text("WeaponView/WeaponCountText"));
        Assert.Equal(1275, PreferenceManager.GetCash());
        // Two more steps reach an entry whose button reads Coming Soon and whose price is hidden.
        Play.Run("press StoreMain weaponNextPressed", "press StoreMain weaponNextPressed");
        Assert.Equal("Coming Soon", Play.Text("BuyButton/BuyText"));
        Assert.False(Active("WeaponView/CashText"));
        for (int i = 0; i < 3; i++) Play.Run("press StoreMain weaponNextPressed");
        Assert.Equal("TwinLaser", Play.Text("WeaponView/WeaponText"));
        // Eight steps back from TwinLaser land on TrackerGun, where buying opens the in-app screen
        // and records none bought.
        for (int i = 0; i < 8; i++) Play.Run("press StoreMain weaponPreviousPressed");
        Play.Run("press StoreMain buyWeaponPressed");
        Assert.True(Active("InAppView"));
        Assert.Equal(0, PreferenceManager.GetWeaponBought("TrackerGun"));
    }

    [Fact]
    public void UpgradesCostMoreEachLevelColourTheBarAndStopWhenCoinsOrLevelsRunOut()
    {
        Play.Start();
        // Attack costs more each level: of 400 coins, 100 leaves 300, then 118 and 139 leave 43,
        // short of the next cost of 164.
        PreferenceManager.addCoins(400);
        PreferenceManager.SetUpgradeBought("Health", 23);
        Play.Run("wait 0.5", "press UIMainMenu onStoreButtonPressed", "press StoreMain showUpgradeView");
        Assert.Equal("100", Play.Text("Attack/CostText"));
        Play.Run("press Attack buyUpgradePressed");
        Assert.Equal("300", Play.Text("StoreMain/coinsText"));
        Assert.Equal("118", Play.Text("Attack/CostText"));
        // One level bought colours the first bar segment green and leaves the next grey.
        Assert.Equal("update-bar-green", Play.SpriteName("Attack/UpgradeBar/Segment0"));
        Assert.Equal("update-bar-grey", Play.SpriteName("Attack/UpgradeBar/Segment1"));
        Play.Run("press Attack buyUpgradePressed", "press Attack buyUpgradePressed");
        Assert.Equal("164", Play.Text("Attack/CostText"));
        Assert.Equal(43, PreferenceManager.GetCoins());
        // Too few coins opens the in-app screen and keeps Attack at 3.
        Play.Run("press Attack buyUpgradePressed");
        Assert.True(Active("InAppView"));
        Assert.Equal(3, PreferenceManager.GetUpgradeBought("Attack"));
        Play.Run("press InAppView BackButtonPressed");
        // Health at 23 is not raised even with 100000 more coins, and nothing is spent: 43 +
        // 100000 stays 100043.
        PreferenceManager.addCoins(100000);
        Play.Run("press Health buyUpgradePressed");
        Assert.Equal(23, PreferenceManager.GetUpgradeBought("Health"));
        Assert.Equal(100043, PreferenceManager.GetCoins());
    }

    [Fact]
    public void InAppScreenExchangesCashForCoinsAndLeavesEveryOfferUnpaid()
    {
        Play.Start();
        PreferenceManager.addCash(150);
        // The screen shows 150 cash. Offer6 turns 100 of it into 1000 coins, leaving 50, and a
        // second press with 50 cash adds no coins.
        Play.Run("wait 0.5", "press UIMainMenu onStoreButtonPressed", "press UIMainMenu showInAppScreen");
        Assert.Equal("150", Play.Text("InAppView/currentCurrency"));
        Play.Run("press InAppView Offer6Selected");
        Assert.Equal("50", Play.Text("InAppView/currentCurrency"));
        Assert.Equal("1000", Play.Text("StoreMain/coinsText"));
        Assert.Equal("50", Play.Text("StoreMain/cashText"));
        Play.Run("press InAppView Offer6Selected");
        Assert.Equal(1000, PreferenceManager.GetCoins());
        // The other five offers and ad removal each log one not-paid line, six in all, and change
        // neither cash nor the ads flag.
        foreach (string offer in new[] { "Offer1Selected", "Offer2Selected", "Offer3Selected", "Offer4Selected", "Offer5Selected", "removeAdsSelected" })
            Play.Run("press InAppView " + offer);
        Assert.Equal(6, Play.Log.Split('\n').Count(line => line.Contains(": not paid")));
        Assert.Equal(50, PreferenceManager.GetCash());
        Assert.False(PreferenceManager.getIsAdsRemoved());
        Play.Run("press InAppView BackButtonPressed");
        Assert.False(Active("InAppView"));
    }

    [Fact]
    public void TopBarSlidesRewardsTheFacebookLikeOnceAndMutesTheMusic()
    {
        Play.Start();
        // The slide button's arrow points left after the first press and right after the second.
        Play.Run("wait 0.5", "press TopBar OnSlideInButtonPressed");
        Assert.Equal("multi-buttons-bg_arrow_left", Play.SpriteName("TopBar/SlideInButton"));
        Play.Run("press TopBar OnSlideInButtonPressed");
        Assert.Equal("multi-buttons-bg_arrow_right", Play.SpriteName("TopBar/SlideInButton"));
        // Two Facebook presses open the page twice but pay FB_LIKE_CASH_REWARD only once.
        Play.Run("press TopBar OnFaceBookButtonPressed", "press TopBar OnFaceBookButtonPressed");
        Assert.Equal(Constant.FB_LIKE_CASH_REWARD, PreferenceManager.GetCash());
        Assert.Equal(2, Play.Log.Split('\n').Count(line => line.Contains("Application.OpenURL https://www.facebook.com/")));
        // Mute toggles the music flag and the BGMusic source together, and a second press restores
        // both.
        Play.Run("press TopBar OnMuteButtonPressed");
        Assert.False(Constant.isMusicEnabled);
        Assert.False(Play.Playing("BGMusic"));
        Play.Run("press TopBar OnMuteButtonPressed");
        Assert.True(Constant.isMusicEnabled);
        Assert.True(Play.Playing("BGMusic"));
    }
}
