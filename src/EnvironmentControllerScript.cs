/*
 * Builds the scrolling background from two copies of the current episode's environment prefab and
 * places enemies on the spawn points of each piece a copy shows. The two copies raise static
 * events on EnvironmentItem, which Start subscribes to. onEnvironmentCreated receives the piece's
 * spawn-point list and fills it with enemy definitions dequeued from EnemySpawner's ground and sea
 * queues, plus carriers or towers in some episodes. SlotCount is a cursor into that list, shared
 * by every spawn call for one event and reset afterwards. The stop methods first slow the copies
 * and later halt them.
 */
#define DEBUG
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class EnvironmentControllerScript : MonoBehaviour
{
    /// <summary>
    /// The resource name is this prefix plus the episode number, so episode 3 loads "EnvEpisode3"
    /// from a Resources folder.
    /// </summary>
    private const String  PrefabPrefix = "EnvEpisode";
    private EnvironmentItem Patch1;
    private EnvironmentItem Patch2;
    /// <summary>
    /// Index of the next unused spawn point. Successive SpawnGroundUnits calls for one event
    /// continue from where the previous call stopped.
    /// </summary>
    private int SlotCount;

    public EnemyScript Carrier1Prefab;
    public EnemyScript Carrier2Prefab;
    public EnemyScript TowerPrefab;

    public EnemyContaierHandler EnemySpawner;
    public int missCount;

    void Start()
    {
        SpawnEnvironmentPrefab(Constant.CURRENT_EP);

        // Instantiated patches run their own Start later, so subscribing after
        // SpawnEnvironmentPrefab still catches their first selection.
        EnvironmentItem.onEnvironmentSpawnedEvent += onEnvironmentCreated;
        EnvironmentItem.checkIsSeaEnviroment += isSeaEnviroment;

        // create enemy pools
        if (Carrier1Prefab != null)
        {
            // Pools must exist before spawnCarrier and the episode 5 branch of SpawnGroundUnits
            // spawn carriers from them.
            ObjectPool.CreatePool(Carrier1Prefab);
        }

        if (Carrier2Prefab != null)
        {
            ObjectPool.CreatePool(Carrier2Prefab);
        }
    }

    public void stopEnvironmentCreation()
    {
        // Each patch then scales its speed by 0.99 every frame. After BOSS_STOPTIME seconds,
        // StopAll ends their movement coroutines.
        Patch1.isStopping = true;
        Patch2.isStopping = true;

        Invoke("StopAll", Constant.BOSS_STOPTIME);
        
    }

    public void stopEnvironmentSpawining()
    {
        // This keeps the patches from wrapping back to the top, so no new piece is selected and no
        // further spawn events are raised.
        Patch1.stopSpawning = true;
        Patch2.stopSpawning = true;
    }

    public void StopAll()
    {
        Patch1.StopAllCoroutines();
        Patch2.StopAllCoroutines();
    }

    void SpawnEnvironmentPrefab(int EpisodeNumber)
    {
        // The two copies start 800 units apart vertically.
        Patch1 =  getItem(EpisodeNumber, new Vector3(240, 1200, -1));
        Patch2 =  getItem(EpisodeNumber, new Vector3(240, 400, -1));
        
    }

    private EnvironmentItem getItem(int EpisodeNumber, Vector3 posVect)
    {
        var newEnvironmentPatch = Instantiate(Resources.Load(PrefabPrefix + EpisodeNumber)) as GameObject;
        newEnvironmentPatch.transform.parent = this.gameObject.transform;
        newEnvironmentPatch.transform.localPosition = posVect;

        return newEnvironmentPatch.GetComponent<EnvironmentItem>();
    }


    void Update()
    {
        
    }

    public void onEnvironmentCreated(List<GameObject> pointList)
    {
        switch (Constant.CURRENT_EP)
        {
            case 1:
                 SpawnGroundUnits(Constant.Theater.LAND, pointList);
                break;
            case 2:
                SpawnGroundUnits(Constant.Theater.SEA, pointList);
                spawnCarrier(pointList);
                SpawnGroundUnits(Constant.Theater.LAND, pointList);
                break;
            case 3:
                SpawnGroundUnits(Constant.Theater.LAND, pointList);
                spawnTower(pointList);
                break;
            case 4:
                SpawnGroundUnits(Constant.Theater.LAND, pointList);
                // The two delayed calls run after SlotCount has been reset below, so they scan the
                // point list from its first entry again.
                StartCoroutine( keepSpawining(Constant.Theater.LAND, pointList));
                break;
            case 5:
                SpawnGroundUnits(Constant.Theater.SEA, pointList);
                SpawnGroundUnits(Constant.Theater.LAND, pointList);
                break;
        }
        // Resetting here makes the next piece's list start at its first point.
        SlotCount = 0;
    }

    IEnumerator keepSpawining(Constant.Theater unitType, List<GameObject> pointList)
    {
        yield return new WaitForSeconds(0.2F);
        SpawnGroundUnits(Constant.Theater.LAND, pointList);
        yield return new WaitForSeconds(0.2F);
        SpawnGroundUnits(Constant.Theater.LAND, pointList);
    }

   

    public bool SpawnGroundUnits(Constant.Theater unitType, List<GameObject> pointList)
    {
        // Spawn points are matched by GameObject name, not by tag, against the land or sea name.
        string targetTag = unitType == Constant.Theater.LAND ? Constant.TAG_GROUND : Constant.TAG_SEA;
        Queue<EnemyDefinition> Enemies = unitType == Constant.Theater.LAND ? EnemySpawner.groundEnemies : EnemySpawner.seaEnemies;
        // The whole queue is drained. Once SlotCount reaches the end of the list, the remaining
        // definitions are still dequeued but place nothing.
        while (Enemies.Count > 0)
        {
            var EnemyDef = Enemies.Dequeue();

            var positionedCount = 0;
            // Points whose name doesn't match still use up a slot. For example, with count 3 and
            // points [ground, sea, ground, ground, ground], slots 0, 2 and 3 are filled and
            // SlotCount ends at 4.
            while (SlotCount < pointList.Count && positionedCount < EnemyDef.count)
            {
                if (pointList[SlotCount].name.Equals(targetTag) && EnemySpawner != null)
                {
                    GameObject enemy;
                    if(Constant.CURRENT_EP == 5 && EnemyDef.PrefabId == 10) {
                        // Random.Range(0,10) yields 0 to 9, so values 6 to 9 pick Carrier1 (40%)
                        // and the others pick Carrier2.
                        enemy = ObjectPool.Spawn(UnityEngine.Random.Range(0,10) > 5 ?Carrier1Prefab :Carrier2Prefab ).gameObject;
                        // A pooled carrier gets its collider and renderer enabled and its death
                        // animation hidden, so it shows as a live unit.
                        enemy.collider.enabled = true;
                        enemy.GetComponent<EnemyScript>().deathAnimation.gameObject.SetActive(false);
                        enemy.renderer.enabled = true;
                    }
                    else {
                        enemy = EnemySpawner.spawnEnemy(EnemyDef);
                    }
                    enemy.transform.parent = pointList[SlotCount].transform;
                    enemy.transform.localPosition = new Vector3(0, 0, -1);
                    positionedCount++;
                }
                SlotCount++;
            }
        }
        
        
        return true;
    }

      private int getEnemyCount(Queue<EnemyDefinition> Enemies) {
        
        var enemyCount = 0;
        for (int i = 0; i < Enemies.Count; i++)
        {
            var EnemyDef = EnemySpawner.groundEnemies.Dequeue();
            enemyCount += EnemyDef.count;
        }
        return enemyCount;
    }


    private void spawnCarrier(List<GameObject> pointList){

        // Carriers only appear from the third call of hasMissedInitialSpawning onward.
        if(!hasMissedInitialSpawning()){
            return;
        }

        foreach(var spawnPoint in pointList){
            if(spawnPoint.name.Equals(Constant.TAG_CARRIER)){
                
                // The method returns at the first carrier point that already holds a child, so any
                // later carrier points in the list are left empty.
                if(spawnPoint.transform.childCount != 0){
                    return;
                }

                var enemy = ObjectPool.Spawn(UnityEngine.Random.Range(0,10) > 5 ?Carrier1Prefab :Carrier2Prefab ).gameObject;
                enemy.collider.enabled = true;
                enemy.GetComponent<EnemyScript>().deathAnimation.gameObject.SetActive(false);
                enemy.renderer.enabled = true;

                enemy.transform.parent = spawnPoint.transform;
                enemy.transform.localPosition = new Vector3(0, 0, -1);
                // Each carrier or tower placed here adds one to the global ground-enemy count.
                Constant.GroundEnemyCount++;
            }
        }
    }

    private void spawnTower(List<GameObject> pointList){
        if(!hasMissedInitialSpawning()){
            return;
        }

        foreach(var spawnPoint in pointList){
            if(spawnPoint.name.Equals(Constant.TAG_TOWER)){
                
                if(spawnPoint.transform.childCount != 0){
                    return;
                }
                
                var enemy = ObjectPool.Spawn(TowerPrefab).gameObject;
                enemy.transform.parent = spawnPoint.transform;
                enemy.transform.localPosition = new Vector3(0, 0, -1);
                Constant.GroundEnemyCount++;
            }
        }
    }

    /// <summary>
    /// EnvironmentItem calls this through checkIsSeaEnviroment in episode 5. It stays true while
    /// any sea definitions remain queued.
    /// </summary>
    public bool isSeaEnviroment()
    {
        return EnemySpawner.seaEnemies.Count > 0;
    }

    /// <summary>
    /// Returns false and counts up on the first two calls, then returns true on every call after.
    /// The counter is shared by spawnCarrier and spawnTower.
    /// </summary>
    public bool hasMissedInitialSpawning(){
        if(missCount < 2){
            missCount++;
            return false;
        }else{
            return true;
        }
    }

    void OnDisable()
    {
        // Removing a handler that is no longer attached does nothing, so unsubscribing in both
        // OnDisable and OnDestroy is harmless. The static events would otherwise keep calling this
        // controller.
        EnvironmentItem.onEnvironmentSpawnedEvent -= onEnvironmentCreated;
        EnvironmentItem.checkIsSeaEnviroment -= isSeaEnviroment;
    }

    void OnDestroy()
    {
        EnvironmentItem.onEnvironmentSpawnedEvent -= onEnvironmentCreated;
        EnvironmentItem.checkIsSeaEnviroment -= isSeaEnviroment;
    }
}
