/*
 * Plays the game end to end through the Play helper. Each test calls Play.Start and then feeds
 * scripted steps such as waits, button presses, drags and keys. It then checks the loaded scene,
 * found objects, saved preferences, the log, labels and Engine.ErrorCount. The static helpers read
 * the live scene directly: active roots by name, active bullets by side, and the unit names under
 * a named spawn point. ProgressOutlivesTheRun starts twice on one file to check which values
 * survive a quit.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The jobs that run in the tutorial and the levels, one test each.</summary>
public class LevelJobTests
{
    /// <summary>
    /// Only active roots count, so hidden objects of the same name are skipped; Assert.Single and
    /// the [0] index below depend on that filter.
    /// </summary>
    static List<GameObject> Roots(string name) { return Engine.Roots().Where(go => go.activeSelf && go.name == name).ToList(); }

    /// <summary>
    /// The null check runs before isPlayerBullet is read, so roots without a PlayerBullet are
    /// dropped; true keeps the ship's shots, false the others.
    /// </summary>
    static List<PlayerBullet> Shots(bool player)
    {
        return Engine.Roots().Where(go => go.activeSelf).Select(go => go.GetComponent<PlayerBullet>()).Where(b => b != null && b.isPlayerBullet == player).ToList();
    }

    /// <summary>
    /// Walks three levels under the world (patch, layout, spawn point) and collects the child names
    /// of each spawn point called point that is active in the hierarchy, so points in hidden
    /// layouts add nothing; no match gives an empty list.
    /// </summary>
    static List<string> UnitsOn(Transform world, string point)
    {
        List<string> names = new List<string>();
        foreach (Transform patch in world)
            foreach (Transform layout in patch)
                foreach (Transform spawnPoint in layout)
                    if (spawnPoint.name == point && spawnPoint.gameObject.activeInHierarchy)
                        names.AddRange(spawnPoint.Cast<Transform>().Select(unit => unit.name));
        return names;
    }

    [Fact]
    public void TutorialGoesFromTheMovementHintThroughBonusPickUpAndUnitsIntoTheLevel()
    {
        Play.Start();
        // Goes from the main menu through episode and level selection to level 1, which the next
        // assert expects to open the tutorial scene.
        Play.Run("wait 0.5", "press UIMainMenu onPlayButtonPressed", "press PlayScreen onSelectEpisodeButtonPressed", "press LevelPanel/1 onLevelButtonPressed", "wait 2");
        Assert.Equal("TutorialScene", Engine.LoadedScene);
        Assert.NotNull(Play.Find("Tutorial/Movement"));
        Play.Run("wait 7");
        Assert.Null(Play.Find("Tutorial/Movement"));
        Assert.NotNull(Play.Find("Tutorial/Bonus"));
        Play.Run("wait 1.6");
        // Two seconds into the bonus step the bonus text must already hang under a pickup clone,
        // which is the pickup caught below.
        Assert.Equal("PickUp(Clone)", Play.Find("BonusText").transform.parent.name);
        // The pickup is caught with the bonus text on it, and the bonus sends the next one all the same.
        Play.Run("wait 4.3", "drag 240 100 400 150", "drag 400 150 240 100");
        Assert.Contains("pick up sound playing", Play.Log);
        // Catching the pickup must raise the cannon to four bullets.
        Assert.Equal(4, Play.Find("Player/Cannon").GetComponent<Cannon>().numberOfBullets);
        Play.Run("wait 1");
        // Single also fails if the caught pickup stayed active next to the new one.
        Assert.Single(Roots("PickUp(Clone)"));
        Assert.Equal(0, Engine.ErrorCount);
        Play.Run("drag 240 100 400 100", "wait 2");
        Assert.NotNull(Play.Find("Tutorial/EnemyUnits"));
        Play.Run("wait 3");
        Play.Run("drag 400 100 160 100", "wait 2", "drag 160 100 240 100", "wait 2", "drag 240 100 320 100", "wait 2");
        Assert.NotNull(Play.Find("Tutorial/TutorialComplete"));
        // Once the complete message has shown for 5.1 s, the tutorial flag must be saved and the
        // first episode's scene loaded.
        Play.Run("wait 5.1");
        Assert.True(PreferenceManager.getHasTutorialPlayed());
        Assert.Equal("SceneEp1", Engine.LoadedScene);
    }

    [Fact]
    public void LevelWorldScrollsComesBackWithUnitsAndSendsMovingFiringWaves()
    {
        Play.Start();
        Play.StartLevel(2, 1);
        Transform world = Play.Find("EnvironmentController").transform;
        // The environment is expected to hold exactly two patches, and GetChild(1) below is the
        // second of them.
        Assert.Equal(2, world.childCount);
        float y = world.GetChild(1).position.y;
        Play.Run("wait 1");
        // In one second the second patch must scroll down by 150 to 250 units.
        Assert.InRange(y - world.GetChild(1).position.y, 150, 250);
        Assert.Contains("Boat(Clone)", UnitsOn(world, "sea"));
        Play.Run("wait 3.5");
        // Having scrolled down, a y above 1000 shows the patch was placed back up top, and the
        // carrier check shows it came back with new units.
        Assert.True(world.GetChild(1).position.y > 1000);
        Assert.Contains(UnitsOn(world, "carrier"), name => name.StartsWith("Carrier"));
        Play.Run("wait 2");
        // Indexing fails the test if no active teleporter clone exists after 6.5 s.
        Transform teleporter = Roots("Teleporter(Clone)")[0].transform;
        Vector3 from = teleporter.position;
        Play.Run("wait 3");
        Assert.NotEqual(from, teleporter.position);
        Assert.NotEmpty(Shots(false));
        Assert.Equal(0, Engine.ErrorCount);

        // A new stretch takes every waiting ground definition, six as well as one.
        EnvironmentControllerScript environment = world.GetComponent<EnvironmentControllerScript>();
        // Six ground definitions are queued to check that one call to onEnvironmentCreated empties
        // the whole queue, not just one entry.
        for (int i = 0; i < 6; i++)
            environment.EnemySpawner.groundEnemies.Enqueue(new EnemyDefinition { PrefabId = 6, location = Constant.EnemyLocation.GROUND, count = 1 });
        // Passes the spawn point objects of patch 0's first active layout; First throws if that
        // patch has no active layout.
        environment.onEnvironmentCreated(world.GetChild(0).Cast<Transform>().First(layout => layout.gameObject.activeSelf).Cast<Transform>().Select(point => point.gameObject).ToList());
        Assert.Empty(environment.EnemySpawner.groundEnemies);
    }

    [Fact]
    public void ShipFollowsTheDragStaysOnScreenAndFiresTheSelectedSecondaryWeapon()
    {
        Play.Start();
        PreferenceManager.addCash(100000);
        PreferenceManager.setTutorialPlayed();
        Play.Run("wait 0.5");
        // Weapon n in the store is reached by n-1 next presses, so this order has to match the
        // store's weapon order.
        string[] shots = { "Rocket1(Clone)", "TrackerGun", "Rocket2(Clone)", "LazerTracker", "Lazer" };
        for (int weapon = 1; weapon <= shots.Length; weapon++)
        {
            Play.Run("press UIMainMenu onStoreButtonPressed", "press StoreMain showWeaponsView");
            for (int i = 1; i < weapon; i++) Play.Run("press StoreMain weaponNextPressed");
            Play.Run("press StoreMain buyWeaponPressed", "press StoreMain buyWeaponPressed", "press UIMainMenu onPlayButtonPressedStore",
                "press PlayScreen onSelectEpisodeButtonPressed", "press LevelPanel/1 onLevelButtonPressed", "wait 3.5");
            Assert.Equal("SceneEp1", Engine.LoadedScene);
            List<PlayerBullet> mine = Shots(true);
            string shot = shots[weapon - 1];
            // A shot counts if its name or sprite name matches, or, for TrackerGun, if it carries
            // an animator; the message lists every shot's name and sprite name to show what was
            // fired instead.
            Assert.True(mine.Exists(b => b.name == shot || b.SpriteName == shot || (shot == "TrackerGun" && b.GetComponent<tk2dSpriteAnimator>() != null)), shot + string.Join(",", mine.Select(b => b.name + "/" + b.SpriteName)));
            // The side guns' shots come from their own pools, so the main cannon's keep their kind.
            Assert.DoesNotContain(mine, b => b.name == "PlayerBullet(Clone)" && (b.isSecondaryLazer || b.GetComponent<tk2dSpriteAnimator>() != null));
            if (shot == "TrackerGun")
            {
                // Reused tracker shots keep the one animator they were given: with it gone, none is left.
                Play.Run("wait 3");
                List<PlayerBullet> tracked = Shots(true).Where(b => b.GetComponent<tk2dSpriteAnimator>() != null).ToList();
                // The wait after Destroy lets the removal take effect and lets reused shots be
                // fired again before the check.
                tracked.ForEach(b => Object.Destroy(b.GetComponent<tk2dSpriteAnimator>()));
                Play.Run("wait 0.02");
                Assert.DoesNotContain(tracked, b => b.GetComponent<tk2dSpriteAnimator>() != null);
            }
            Play.Run("press Root onMenuButtonPressed", "wait 0.5");
        }
        Play.Run("press PlayScreen onSelectEpisodeButtonPressed", "press LevelPanel/1 onLevelButtonPressed", "wait 3");
        // After the loop, a plain cannon shot must deal the upgraded attack value.
        Assert.Contains(Shots(true), b => b.name == "PlayerBullet(Clone)" && b.DAMAGE == PreferenceManager.getUpgradedAttack());
        Play.Run("drag 240 100 100 300");
        // The ship follows the drag one to one: a drag from (240, 100) to (100, 300) leaves it at
        // (100, 300).
        Assert.Equal(new Vector3(100, 300, 0), Play.Player.transform.position);
        Play.Run("drag 100 300 -400 900");
        // A drag to (-400, 900) is clamped to the screen, giving x 0 and y SCREEN_HEIGHT.
        Assert.Equal(new Vector3(0, Constant.SCREEN_HEIGHT, 0), Play.Player.transform.position);
    }

    /// <summary>
    /// True when any enemy-tagged object with an enabled collider lies inside the screen rectangle,
    /// with its edges counted as inside.
    /// </summary>
    static bool EnemyOnScreen()
    {
        return GameObject.FindGameObjectsWithTag("enemy").Any(e => e.collider.enabled && e.transform.position.y >= 0 && e.transform.position.y <= Constant.SCREEN_HEIGHT
            && e.transform.position.x >= 0 && e.transform.position.x <= Constant.SCREEN_WIDTH);
    }

    [Fact]
    public void CombatCountsKillsShrinksBarsUsesShieldAndBombsAndDeathShowsTheFailPanel()
    {
        Play.Start();
        PreferenceManager.SetWeaponBought("Bomb", 1);
        PreferenceManager.SetWeaponBought("Shield", 1);
        Play.StartLevel(3, 1);
        // One bomb and one shield were bought before the level, so both counters start at 1.
        Assert.Equal("1", Play.Text("HUD/BombCount"));
        Assert.Equal("1", Play.Text("HUD/SheildCount"));
        Play.Run("wait 12");
        Assert.True(Constant.EnemyDeathCount > 0);
        // After 12 s of combat the health bar's x scale must have shrunk below 1.
        Assert.True(Play.Find("HUD/HealthBar").transform.localScale.x < 1);
        Play.Run("press HUD onSheildPressed");
        Assert.Equal("0", Play.Text("HUD/SheildCount"));
        Assert.True(Play.Player.getCurrentSheild() > 0);
        Assert.True(Play.Find("HUD/SheildBar").transform.localScale.x > 0);
        // Waits up to 80 × 0.1 = 8 s for an enemy on screen, so that the bomb has a target and the
        // death count can rise.
        for (int i = 0; i < 80 && !EnemyOnScreen(); i++) Play.Run("wait 0.1");
        float deaths = Constant.EnemyDeathCount;
        Play.Run("press HUD onBombPressed");
        Assert.Equal("0", Play.Text("HUD/BombCount"));
        Assert.True(Play.Playing("SoundManager/PlayerDropBomb"));
        Assert.True(Constant.EnemyDeathCount > deaths);
        // A second press with no bombs left must keep the bought count at 0.
        Play.Run("press HUD onBombPressed");
        Assert.Equal(0, PreferenceManager.GetWeaponBought("Bomb"));

        for (int i = 0; i < 40 && Play.Find("Boss3") == null; i++) Play.Run("wait 1");
        // The body of the episode 3 boss cannot be shot, and hurts a ship that stays on it.
        Vector3 body = Play.Find("Boss3").transform.position, ship = Play.Player.transform.position;
        // Drags by the offset from the ship to the boss body, which puts the ship on the body
        // because the ship follows the drag one to one.
        Host.Drag(100, 100, 100 + body.x - ship.x, 100 + body.y - ship.y);
        // Waits up to 8 s on the body for health to reach 0.
        for (int i = 0; i < 80 && Play.Player.getCurrentHealth() > 0; i++) Play.Run("wait 0.1");
        Assert.Equal(0, Play.Player.getCurrentHealth());
        Assert.True(Play.Root.LevelFailPanel.activeSelf);
        Assert.True(Play.Playing("SoundManager/PlayerDie"));
        Play.Run("press Root onMenuButtonPressed");
        Assert.Equal("UIMain", Engine.LoadedScene);
    }

    [Fact]
    public void EachEpisodesBossComesAfterTheWavesAndIsBeatenIntoTheCompletePanel()
    {
        for (int episode = 1; episode <= 5; episode++)
        {
            // Each episode gets its own Play.Start and a level at difficulty 1.
            Play.Start();
            Play.StartLevel(episode, 1);
            Play.Run("wait 30");
            // After 30 s every patch must report isStopping.
            foreach (Transform patch in Play.Find("EnvironmentController").transform)
                Assert.True(patch.GetComponent<EnvironmentItem>().isStopping);
            Play.PlayToEnd(120);
            Assert.True(Play.Root.LevelCompletePanel.activeSelf, "episode " + episode);
            Assert.False(Play.Root.enabled);
            // The level end must disable Root and give the player RandomMovement.
            Assert.NotNull(Play.Player.GetComponent<RandomMovement>());
            // The episode 5 boss at difficulty 1 only retreats; the others blow up part by part.
            if (episode < 5) Assert.Contains(Engine.Roots(), go => go.name == "Blast(Clone)");
            Assert.Equal(0, Engine.ErrorCount);
        }
    }

    [Fact]
    public void Boss5PartsRetreatInTurnAndCombineAboveDifficultyFive()
    {
        Play.Start();
        // A health upgrade and a fresh shield at each step help the ship survive the long fight at
        // difficulty 6.
        PreferenceManager.SetUpgradeBought("Health", 23);
        Play.StartLevel(5, 6);
        GameObject boss = null;
        // The loop advances in steps of 10 up to 200, so it runs at most 20 rounds; each round
        // buys and raises a shield, then plays on.
        for (int t = 0; t < 200 && !Play.Root.LevelCompletePanel.activeSelf; t += 10)
        {
            PreferenceManager.SetWeaponBought("Shield", 1);
            Play.Run("press HUD onSheildPressed");
            Play.PlayToEnd(10);
            // Keeps the first boss found, so the asserts below use it even if Find stops returning
            // it later.
            boss = boss ?? Play.Find("Boss5");
        }
        // FindChild also returns inactive children, so the guns can still be found after they are
        // turned off.
        Assert.False(boss.transform.FindChild("LeftGun").gameObject.activeSelf);
        Assert.False(boss.transform.FindChild("RightGun").gameObject.activeSelf);
        Assert.NotNull(boss.GetComponent<RandomMovement>());
        Assert.True(Play.Root.LevelCompletePanel.activeSelf);
    }

    [Fact]
    public void LevelEndSavesStarsAndCoinsOpensTheNextLevelAndGoesToTheStore()
    {
        Play.Start();
        Play.StartLevel(1, 1);
        Play.PlayToEnd(120);
        // The stars shown on the panel must be 1 to 3 and the same as the saved status of level
        // 1-1.
        int stars = int.Parse(Play.Text("LevelCompletePanel/StarsText"));
        Assert.InRange(stars, 1, 3);
        Assert.Equal(stars, PreferenceManager.GetLevelCompleteStatus(1, 1));
        // The saved coins must equal the score plus 5000, and the panel's score text shows that
        // coin total.
        Assert.Equal(Constant.getScore() + 5000, PreferenceManager.GetCoins());
        Assert.Equal(PreferenceManager.GetCoins().ToString(), Play.Text("LevelCompletePanel/ScoreText"));
        Play.Run("press Root onStoreButtonPressed", "wait 0.5");
        Assert.Equal("UIMain", Engine.LoadedScene);
        Assert.Equal(960, Play.Find("UIMainMenu").transform.localPosition.x);
        Assert.Equal(PreferenceManager.GetCoins().ToString(), Play.Text("StoreMain/coinsText"));
        Play.Run("press UIMainMenu onPlayButtonPressedStore", "press PlayScreen onSelectEpisodeButtonPressed");
        // The lock on level 2 must be hidden, which shows the next level was opened.
        Assert.False(Play.Find("LevelPanel").transform.FindChild("2/levelLocked").gameObject.activeSelf);
    }

    [Fact]
    public void AShipLostAfterTheBossIsBeatenShowsTheFailPanelOnlyAndSavesNothing()
    {
        Play.Start();
        Play.StartLevel(1, 1);
        // Plays one step at a time, up to 120 steps, until the log shows LEVEL COMPLETE, and then
        // destroys the ship.
        for (int t = 0; t < 120 && !Play.Log.Contains("LEVEL COMPLETE"); t++) Play.PlayToEnd(1);
        Play.Player.damagePlayer(100000);
        Play.Run("wait 5");
        Assert.True(Play.Root.LevelFailPanel.activeSelf);
        Assert.False(Play.Root.LevelCompletePanel.activeSelf);
        // Losing the ship after the win must leave no stars and no coins saved.
        Assert.Equal(0, PreferenceManager.GetLevelCompleteStatus(1, 1));
        Assert.Equal(0, PreferenceManager.GetCoins());
    }

    [Fact]
    public void PauseStopsTheWorldShowsThePanelResumesAndIsIgnoredOnTheLevelEndScreen()
    {
        Play.Start();
        Play.StartLevel(1, 1);
        Play.Run("press Pause onPauseClicked");
        Assert.True(Constant.isPaused());
        Assert.NotNull(Play.Find("Pause/PausePanel"));
        Transform patch = Play.Find("EnvironmentController").transform.GetChild(0);
        float y = patch.position.y;
        // While paused, neither the patch's scroll nor the ship's x (still 240) may change after a
        // second and a drag.
        Play.Run("wait 1", "drag 240 100 100 100");
        Assert.Equal(y, patch.position.y);
        Assert.Equal(240, Play.Player.transform.position.x);
        // Escape alone must not end the pause.
        Play.Run("key escape");
        Assert.True(Constant.isPaused());
        // A second press of the pause button resumes the game, and after that the same drag moves
        // the ship to x 100.
        Play.Run("press Pause onPauseClicked", "wait 0.5", "drag 240 100 100 100");
        Assert.False(Constant.isPaused());
        Assert.True(patch.position.y < y);
        Assert.Equal(100, Play.Player.transform.position.x);
        // Once the level end screen is shown, the pause button and escape must leave the game
        // unpaused.
        Play.Root.showLevelFailCompleteScreen();
        Play.Run("press Pause onPauseClicked", "key escape");
        Assert.False(Constant.isPaused());
    }

    [Fact]
    public void MenuMusicCarriesOverAndPausesInGameWhileEffectsFollowTheMusicSetting()
    {
        Play.Start();
        GameObject menuMusic = Play.Find("BGMusic");
        Play.StartLevel(1, 1);
        // The menu music object must be the same instance after the level loads, silent while the
        // in-game music plays.
        Assert.Same(menuMusic, Play.Find("BGMusic"));
        Assert.False(Play.Playing("BGMusic"));
        Assert.True(Play.Playing("InGameMusic"));
        Play.Run("wait 1.5");
        Assert.True(Play.Playing("SoundManager/Fire2"));
        Play.Run("press Root onMenuButtonPressed", "wait 0.5");
        Assert.True(Play.Playing("BGMusic"));
        // With the music muted, the next level must play neither its music nor any SoundManager
        // effect.
        Play.Run("press TopBar OnMuteButtonPressed", "press PlayScreen onSelectEpisodeButtonPressed", "press LevelPanel/1 onLevelButtonPressed", "wait 3.5");
        Assert.False(Play.Playing("InGameMusic"));
        Assert.DoesNotContain(Play.Find("SoundManager").transform.Cast<Transform>(), t => t.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void OverlaysShowTheFrameRateAndTheTime()
    {
        Play.Start();
        Play.StartLevel(1, 1);
        Play.Run("wait 62");
        // The prefix accepts any frame rate whose label starts with 6.
        Assert.Contains(Engine.Labels, label => label.StartsWith("FPS : 6"));
        // After 62 s the time label reads 1:2, minutes then seconds with no zero padding.
        Assert.Contains("Time = 1:2", Engine.Labels);
    }

    [Fact]
    public void BulletDataMakesBulletsAndSecondaryShotsByIdAndRefusesAnUnknownId()
    {
        Play.Start();
        Play.StartLevel(1, 1);
        BulletFactory factory = null;
        // Builds two prefab assets and a factory tagged BULLET_FACTORY. Sprite index 0 is "bomb"
        // and 1 is "jet", and the clip named Emo i has length i.
        Engine.Build(() =>
        {
            GameObject bullet = new GameObject("Bullet");
            Engine.MakeAsset(bullet);
            bullet.AddComponent<tk2dSprite>().spriteNames = new[] { "bomb", "jet" };
            GameObject emo = new GameObject("Emo");
            Engine.MakeAsset(emo);
            emo.AddComponent<tk2dSprite>().spriteNames = new[] { "bomb", "jet" };
            emo.AddComponent<Animation>();
            GameObject holder = new GameObject("Factory") { tag = Constant.TAGS.BULLET_FACTORY };
            factory = holder.AddComponent<BulletFactory>();
            factory.playerBullet = bullet.AddComponent<PlayerBullet>();
            factory.secondryEmo = emo.AddComponent<SecondryEmo>();
            factory.mAnimationsList = Enumerable.Range(0, 5).Select(i => new AnimationClip { name = "Emo" + i, length = i }).ToArray();
        });
        PlayerBullet missile = factory.getBullet(1, true);
        Assert.Equal(10, missile.MetaInfo.Speed);
        Assert.Equal(10, missile.MetaInfo.demage);
        // Id 1 must give sprite "jet", speed and damage 10, a circular pattern and an enemy
        // bullet.
        Assert.Equal("jet", missile.MetaInfo.spriteName);
        Assert.Equal(Constant.Bullet_Pattern.CIRCULAR, missile.MetaInfo.pattern);
        Assert.True(missile.IsEnemyBullet);
        SecondryEmo laser = factory.getSecondryEmo(2);
        Assert.Equal(Constant.Bullet_Pattern.FOLLOW, laser.MetaInfo.pattern);
        // The clip lengths equal their indices, so a Default length of 2 shows that id 2 took clip
        // Emo2.
        Assert.Equal(2, laser.animation["Default"].length);
        laser.fire();
        Assert.Equal(10, laser.DAMAGE);
        Assert.Equal("bomb", laser.SpriteName);
        // An id with no bullet data must throw KeyNotFoundException.
        Assert.Throws<KeyNotFoundException>(() => factory.getBullet(9, false));

        // Adds a side cannon under the player and wires its left and right cannons to the ship's
        // two secondary cannons.
        Engine.Build(() =>
        {
            GameObject ship = Play.Player.gameObject;
            CannonSecondryEmo side = new GameObject("Side").AddComponent<CannonSecondryEmo>();
            side.transform.parent = ship.transform;
            side.leftCannon = ship.transform.FindChild("SecondaryCannon1").gameObject;
            side.RightCannon = ship.transform.FindChild("SecondaryCannon2").gameObject;
        });
        Play.Run("wait 0.1");
        // Turned on again while the first volley waits, it still fires one volley at a time.
        Play.Player.transform.FindChild("Side").GetComponent<CannonSecondryEmo>().triggerOn(Constant.Bullet_Pattern.STRAIGHT, 0);
        Play.Player.transform.FindChild("Side").GetComponent<CannonSecondryEmo>().triggerOn(Constant.Bullet_Pattern.STRAIGHT, 0);
        Play.Run("wait 1.05");
        // Exactly one SecondryEmo shot may hang under the first secondary cannon after 1.05 s.
        Assert.Single(Play.Player.transform.FindChild("SecondaryCannon1").Cast<Transform>(), shot => shot.GetComponent<SecondryEmo>() != null);
    }

    [Fact]
    public void ProgressOutlivesTheRun()
    {
        // A unique temp file keeps this run's saved progress apart from any other.
        string file = Path.Combine(Path.GetTempPath(), "progress-" + System.Guid.NewGuid() + ".json");
        Play.Start(file);
        Play.Run("wait 0.5", "press TopBar OnFaceBookButtonPressed", "press UIMainMenu onStoreButtonPressed", "press StoreMain showWeaponsView");
        // Six next presses reach the seventh weapon, whose purchase is checked below as Shield.
        for (int i = 0; i < 6; i++) Play.Run("press StoreMain weaponNextPressed");
        Play.Run("press StoreMain buyWeaponPressed");
        PreferenceManager.addCoins(300);
        PreferenceManager.SetUpgradeBought("Speed", 2);
        PreferenceManager.SaveLevelCompleteStatus(1, 1, 2);
        PreferenceManager.SaveEpisodeUnlocked(3);
        PreferenceManager.setTutorialPlayed();
        Play.Run("quit");

        // Starts again on the same file. Cash is expected back at 0, while every other value set
        // above must be read back.
        Play.Start(file);
        Assert.Equal(0, PreferenceManager.GetCash());
        Assert.True(PreferenceManager.GetHasLikedFB());
        Assert.Equal(1, PreferenceManager.GetWeaponBought("Shield"));
        Assert.Equal(300, PreferenceManager.GetCoins());
        Assert.Equal(2, PreferenceManager.GetUpgradeBought("Speed"));
        Assert.Equal(2, PreferenceManager.GetLevelCompleteStatus(1, 1));
        Assert.True(PreferenceManager.getEpisodeUnlockedStatus(3));
        Assert.True(PreferenceManager.getHasTutorialPlayed());
        // The log must report that saved data was found on load.
        Assert.Contains("Data found", Play.Log);
        File.Delete(file);
    }
}
