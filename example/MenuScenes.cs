/*
 * Builds the game's scenes in code and registers each builder under its scene name with Engine;
 * SceneEp1 to SceneEp5 all share Level, called with their episode number. UIMain assembles the
 * main menu from two sub-builders, PlayScreen and Store, which return their components so UIMain
 * can hand the same objects to UIMainMenu. One EpisodeNames array is shared by the menu, the play
 * screen and the episode background sprite, so its order is the episode order everywhere.
 */
using UnityEngine;
using static Build;

/// <summary>
/// The scenes the scripts load, registered under their names: Splash first, UIMain, TutorialScene
/// and SceneEp1..SceneEp5.
/// </summary>
public static partial class Scenes
{
    /// <summary>
    /// Index 0 is episode 1, and the five entries match the five SceneEp registrations.
    /// </summary>
    static readonly string[] EpisodeNames = { "Episode1", "Episode2", "Episode3", "Episode4", "Episode5" };

    public static void Register()
    {
        Engine.RegisterScene("Splash", Splash);
        Engine.RegisterScene("UIMain", UIMain);
        Engine.RegisterScene("TutorialScene", Tutorial);
        for (int episode = 1; episode <= 5; episode++)
        {
            // This is a fresh copy per pass. All passes share the for variable, so lambdas that
            // captured episode directly would all see 6 once the loop ends.
            int number = episode;
            Engine.RegisterScene("SceneEp" + number, () => Level(number));
        }
    }

    static void Splash()
    {
        Add<SplashScript>(Obj("Splash"));
        GameObject music = Tagged(Obj("BGMusic"), Constant.TAG_BGMUSIC);
        Sound(music, true);
        Add<BgAudio>(music);
        // A single SharedPrefs object carries both the handler and the controller.
        GameObject sync = Obj("SharedPrefs");
        Add<SharedPrefHandler>(sync);
        Add<SharedPrefController>(sync);
        Add<UpsightAdmanager>(Tagged(Obj("UpsightManager"), "UpsightManager"));
        Add<FlurryManager>(Tagged(Obj("Flurry"), "Flurry"));
    }

    static void UIMain()
    {
        GameObject menu = Obj("UIMainMenu");
        UIMainMenu main = Add<UIMainMenu>(menu);
        Anim(menu, Clip("OpenSelectEpisode", 0.5f), Clip("OpenStoreAnim", 1), Clip("StoreToPlayAnim", 1));
        main.EpisodeNames = EpisodeNames;
        main.CharacterButtonsPanel = Obj("CharacterButtonsPanel", menu).transform;
        main.BottomBar = Obj("BottomBar", menu).transform;
        PlayScreen play = PlayScreen(menu);
        // UIMainMenu gets references into the play screen built above rather than objects of its
        // own, so both act on the same title, panels and bars.
        main.EpisodeTitle = play.EpisodeTitle;
        main.LevelPanel = play.LevelPanel;
        main.EpisodePanel = play.EpisodePanel;
        main.EpisodeBars = play.EpisodeBars;
        // Store returns its StoreMain, which becomes the menu's storeView; each upgrade row also
        // points back to it.
        main.storeView = Store(menu);
        GameObject inApp = Inactive(Obj("InAppView", menu));
        Add<InAppScreenHandler>(inApp).currentCurrency = Text(Obj("currentCurrency", inApp));
        main.InAppView = inApp;
        GameObject top = Obj("TopBar", menu, 0, 380);
        Anim(top, Clip("TopBarSlideIn", 0.8f));
        Add<TopBar>(top).slideInButton = Sprite(Obj("SlideInButton", top), "multi-buttons-bg_arrow_right", "multi-buttons-bg_arrow_left");
    }

    static PlayScreen PlayScreen(GameObject menu)
    {
        // The play screen and the store take offsets -480 and 480, on either side of the menu.
        GameObject screen = Obj("PlayScreen", menu, -480, 0);
        PlayScreen play = Add<PlayScreen>(screen);
        play.EpisodeNames = EpisodeNames;
        play.EpisodeTitle = Obj("EpisodeTitle", screen, 0, 300);
        Text(play.EpisodeTitle);
        play.EpisodePanel = Obj("EpisodePanel", screen);
        // One sprite name per episode, in EpisodeNames order.
        Sprite(Obj("EpisodeBG", play.EpisodePanel), EpisodeNames);
        play.EpisodeBars = Obj("EpisodeBars", screen);
        Anim(play.EpisodeBars, Clip("BarsUnlock", 1));
        play.PlayerObject = Obj("PlayerObject", screen, 0, -200);
        Anim(play.PlayerObject, Clip("TakeOff", 1.5f));
        Anim(Obj("Engine1", play.PlayerObject), Clip("EngineFire", 0.5f));
        Anim(Obj("Engine2", play.PlayerObject), Clip("EngineFire", 0.5f));
        play.Gate = Obj("Gate", screen);
        Anim(Obj("LeftGate", play.Gate), Clip("DoorOpenAnim", 1));
        Anim(Obj("RightGate", play.Gate), Clip("DoorOpen2", 1));
        play.ShowLevelBtn = Obj("ShowLevelBtn", screen, 0, -68);
        play.GateOpen = Sound(Obj("GateOpen", screen));
        play.TakeOff = Sound(Obj("TakeOff", screen));
        play.UnlockEpisodePanel = Inactive(Obj("UnlockEpisodePanel", screen));
        Obj("BtnUnlockEp", play.UnlockEpisodePanel);
        Text(Obj("UnlockEpText", play.UnlockEpisodePanel));
        play.LevelPanel = Inactive(Obj("LevelPanel", screen, 0, -300));
        for (int level = 1; level <= Constant.LEVEL_PER_EPISODE; level++)
        {
            // Five buttons a row, 80 apart: level 1 sits at x -160, level 5 at 160, and level 6
            // starts the second row at x -160, y -80.
            GameObject button = Obj(level.ToString(), play.LevelPanel, (level - 1) % 5 * 80 - 160, level > 5 ? -80 : 0);
            Add<LevelButtonScript>(button).PlayView = play;
            Obj("levelLocked", button);
            Text(Obj("LvlText", button), level.ToString());
            GameObject stars = Obj("Stars", button);
            for (int star = 1; star <= 3; star++) Obj("Star" + star, stars);
        }
        return play;
    }

    static StoreMain Store(GameObject menu)
    {
        GameObject storeObject = Obj("StoreMain", menu, 480, 0);
        StoreMain store = Add<StoreMain>(storeObject);
        store.StoreMainView = Obj("StoreMainView", storeObject);
        store.StoreWeapon = Inactive(Obj("StoreWeapon", storeObject));
        store.StoreUpgrades = Inactive(Obj("StoreUpgrades", storeObject));
        store.coinsText = Text(Obj("coinsText", storeObject));
        store.cashText = Text(Obj("cashText", storeObject));
        GameObject view = Obj("WeaponView", store.StoreWeapon);
        store.WeaponView = view;
        Text(Obj("CashText", view));
        Obj("CashIcon", view);
        // The sprite names are the SecondaryWeapon names in declaration order.
        Sprite(Obj("WeaponImg", view), System.Enum.GetNames(typeof(Constant.SecondaryWeapon)));
        Text(Obj("WeaponText", view));
        Text(Obj("WeaponDetails", view));
        Text(Obj("WeaponCountText", view));
        Obj("BtnSelected", view);
        Text(Obj("BuyText", Obj("BuyButton", view)));
        // One cost per upgrade row; the row count follows this array.
        int[] costs = { 100, 150, 120, 80, 200 };
        for (int i = 0; i < costs.Length; i++)
        {
            // Enum values start at i + 1, so value 0 gets no row, and costs[0], 100, goes to value
            // 1.
            Constant.Upgrades attribute = (Constant.Upgrades)(i + 1);
            // Rows step down by 100 from y 200: 200, 100, 0, -100, -200.
            GameObject item = Obj(attribute.ToString(), store.StoreUpgrades, 0, 200 - i * 100);
            UpgradeAttribute upgrade = Add<UpgradeAttribute>(item);
            upgrade.Attribute = attribute;
            upgrade.CostInCoins = costs[i];
            upgrade.storeView = store;
            Text(Obj("CostText", item));
            upgrade.UpgradeBar = Obj("UpgradeBar", item);
            // Each of the 23 bar segments is given the grey and the green sprite names.
            for (int segment = 0; segment < 23; segment++)
                Sprite(Obj("Segment" + segment, upgrade.UpgradeBar), "update-bar-grey", "update-bar-green");
        }
        return store;
    }
}
