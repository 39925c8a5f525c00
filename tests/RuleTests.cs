/*
 * Checks single rules of saved progress, level data, guns, the object pool and damage by calling
 * the project's classes directly after Play.Start resets the game. Tests that need a running level
 * enter one through Play.StartLevel, and others create objects inside Engine.Build.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on, through the project's own classes.</summary>
public class RuleTests
{
    /// <summary>
    /// The shield count keeps exactly the assigned 2, not the 5 shields saved as bought.
    /// </summary>
    [Fact]
    public void AssigningTheShieldCountStoresTheAssignedCount()
    {
        Play.Start();
        PreferenceManager.SetWeaponBought("Shield", 5);
        Constant.SHEILD_INVETORY_COUNT = 2;
        Assert.Equal(2, Constant.SHEILD_INVETORY_COUNT);
    }

    /// <summary>
    /// Saving 1 star after 3 keeps 3, and a level never saved reads 0.
    /// </summary>
    [Fact]
    public void StarsKeepTheBestResultAndOnlyTheFirstEpisodeStartsOpen()
    {
        Play.Start();
        PreferenceManager.SaveLevelCompleteStatus(2, 4, 3);
        PreferenceManager.SaveLevelCompleteStatus(2, 4, 1);
        Assert.Equal(3, PreferenceManager.GetLevelCompleteStatus(2, 4));
        Assert.Equal(0, PreferenceManager.GetLevelCompleteStatus(2, 5));
        Assert.True(PreferenceManager.getEpisodeUnlockedStatus(1));
        Assert.False(PreferenceManager.getEpisodeUnlockedStatus(2));
    }

    /// <summary>
    /// Episode 5's data yields one ground unit and three sea units, two of them prefab 10. Building
    /// the handler also sets the death count from 3 back to 0.
    /// </summary>
    [Fact]
    public void LevelDataGivesTheEpisodeTheGroundAndSeaUnitsItsEnvironmentPlaces()
    {
        Play.Start();
        Constant.CURRENT_EP = 5;
        Constant.EnemyDeathCount = 3;
        EnemyContaierHandler handler = null;
        Engine.Build(() =>
        {
            handler = new GameObject("Waves").AddComponent<EnemyContaierHandler>();
            handler.enemyPrefabs = new EnemyScript[0];
        });
        Assert.Equal(1, handler.groundEnemies.Count);
        Assert.Equal(3, handler.seaEnemies.Count);
        Assert.Equal(2, handler.seaEnemies.Count(unit => unit.PrefabId == 10));
        Assert.Equal(0, Constant.EnemyDeathCount);
    }

    /// <summary>
    /// Turning the trigger off and straight on again must not change the firing rhythm.
    /// </summary>
    [Fact]
    public void AGunTurnedOffAndOnBeforeItsNextShotKeepsItsRateOfFire()
    {
        Play.Start();
        Play.StartLevel(1, 1);
        Cannon gun = Play.Find("Player/Cannon").GetComponent<Cannon>();
        gun.triggerOff();
        gun.triggerOn();
        Play.Run("wait 2");
        // Shots move 10 a frame, so those below 140 left in the last 14 frames: one volley of two.
        float from = gun.transform.position.y;
        Assert.Equal(2, Engine.Roots().Count(go => go.activeSelf && go.name == "PlayerBullet(Clone)" && go.transform.position.y - from < 140));
    }

    [Fact]
    public void PoolReusesRecycledCopiesAndDestroysWhatItDidNotSpawn()
    {
        Play.Start();
        TextMesh prefab = null;
        Engine.Build(() =>
        {
            GameObject template = new GameObject("Label");
            Engine.MakeAsset(template);
            prefab = template.AddComponent<TextMesh>();
        });
        // A recycled copy is deactivated and handed back on the next spawn, moved to the new
        // position and active again.
        ObjectPool.CreatePool(prefab);
        TextMesh first = ObjectPool.Spawn(prefab, new Vector3(10, 20, 0));
        first.Recycle();
        Assert.False(first.gameObject.activeSelf);
        TextMesh again = ObjectPool.Spawn(prefab, new Vector3(30, 40, 0));
        Assert.Same(first, again);
        Assert.True(again.gameObject.activeSelf);
        Assert.Equal(new Vector3(30, 40, 0), again.transform.position);
        // A copy made by Instantiate is not the pool's, so Recycle destroys it; after one engine
        // step it compares equal to null.
        TextMesh loose = (TextMesh)Object.Instantiate(prefab);
        loose.Recycle();
        Engine.Step();
        Assert.True(loose == null);
    }

    [Fact]
    public void UpgradesRaiseTheShipsHealthAndAttackAndEnemyShotsHitForHalf()
    {
        Play.Start();
        // Attack level 3 gives player shots 13 damage and enemy shots 6.5, half of that. Health
        // level 2 gives 220 maximum health.
        PreferenceManager.SetUpgradeBought("Attack", 3);
        PreferenceManager.SetUpgradeBought("Health", 2);
        Play.StartLevel(1, 1);
        Assert.Equal(220, Play.Player.getMaxHealth());
        Play.Run("wait 3");
        PlayerBullet[] shots = Engine.Roots().Where(go => go.activeSelf).Select(go => go.GetComponent<PlayerBullet>()).Where(b => b != null).ToArray();
        Assert.Contains(shots, b => b.isPlayerBullet && b.DAMAGE == 13);
        Assert.Contains(shots, b => !b.isPlayerBullet && b.DAMAGE == 6.5f);
    }

    [Fact]
    public void ShieldTakesDamageFirstAndWhatPassesItHurtsHealth()
    {
        Play.Start();
        // With one shield bought, using it empties the inventory, and 120 damage takes the whole
        // shield and 20 health, so the shield held 100. A second use with none left keeps the
        // shield at 0.
        PreferenceManager.SetWeaponBought("Shield", 1);
        Play.StartLevel(1, 1);
        PlayerCollisionScript player = Play.Player;
        player.useSheildItem();
        Assert.Equal(0, Constant.SHEILD_INVETORY_COUNT);
        float health = player.getCurrentHealth();
        player.damagePlayer(120);
        Assert.Equal(0, player.getCurrentSheild());
        Assert.Equal(health - 20, player.getCurrentHealth());
        player.useSheildItem();
        Assert.Equal(0, player.getCurrentSheild());
    }
}
