/*
 * Scrolls one background patch downward and swaps in a new randomly chosen piece each time the
 * patch leaves the screen. When the patch falls to EXIT_Y, it jumps back to SPAWN_Y and
 * selectEnvironment activates one child from EnvironmentItemArray. That child is randomly
 * mirrored, its SpawnPoint-tagged children are collected once and cached, and the list is
 * broadcast through the static onEnvironmentSpawnedEvent. Static members let one controller serve
 * every patch.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class EnvironmentItem : Entity {

    public delegate bool decisionalDelegate();

    public static event Action<List<GameObject>> onEnvironmentSpawnedEvent;
    /// <summary>
    /// A single static delegate shared by all patches. It is only called in episode 5, to choose
    /// between sea and land pieces.
    /// </summary>
    public static decisionalDelegate checkIsSeaEnviroment;
    
    [SerializeField] private EnemyScript EnemyPrefab;

    public bool isStopping = false;
    public bool stopSpawning = false;

    [SerializeField]
    private GameObject[] EnvironmentItemArray;
    /// <summary>
    /// Holds one spawn-point list per entry of EnvironmentItemArray, at the same index. Each list
    /// is filled the first time its piece is chosen.
    /// </summary>
    private List<List<GameObject>> spawnList;
    
    private int lastItem = 0;
    private int currentItem = 0;
    /// <summary>
    /// The first spawnTrain call, from the selection made in Start, is skipped.
    /// </summary>
    private bool tSpawnedOnce  = false;
    private const int FLIP_RANDOM = 50;
    
    /// <summary>
    /// Speed in units per second. It is a field rather than a constant because it decays by 1% per
    /// frame while isStopping is set, so after 100 frames it is about 37% of its value.
    /// </summary>
    private float Y_SPEED = 200;
    
    private const float SPAWN_Y = 1200;
    private const float EXIT_Y = -450;

    // Use this for initialization
    void Start() {

        // Create carrier object pool
        ObjectPool.CreatePool(EnemyPrefab);
        
        // Initilaizing spawnLists
        spawnList = new List<List<GameObject>>();
        for (int i = 0; i < EnvironmentItemArray.Length; i++)
        {
            spawnList.Add(new List<GameObject>());
        }

        // Selecting an environment item
        selectEnvironment();

        // Start moving the objects
        StartCoroutine(startMovement());
    }

    IEnumerator startMovement()
    {
        while (true)
        {
            yield return new WaitForEndOfFrame();
            // Going from SPAWN_Y 1200 to EXIT_Y -450 covers 1650 units, about 8.25 s at the
            // starting speed of 200.
            if (!stopSpawning &&  getY() <= EXIT_Y )
            {
                repositionEnvironment();
                selectEnvironment();
            }
            
            if(isStopping){
                Y_SPEED *= 0.99f;
            }

            this.gameObject.transform.Translate(new Vector3(0, - Y_SPEED * Time.deltaTime));

            
            yield return Constant._sync(this);
        }
    }

    private void selectEnvironment()
    {
        lastItem = currentItem;
        
        if (Constant.CURRENT_EP == 5 ) {
            if (Constant.CURRENT_EP == 5 && checkIsSeaEnviroment())
            {
                // In episode 5, sea pieces come from the first quarter of the indices and land
                // pieces from index 2 upward. For example, if TOTAL_ENVIRONMENT were 8, sea would
                // give 0 or 1 and land would give 2 to 7.
                currentItem = UnityEngine.Random.Range(0,Constant.TOTAL_ENVIRONMENT/4);
            }
            else
            {
                currentItem = UnityEngine.Random.Range(2,Constant.TOTAL_ENVIRONMENT);
            }
        }
        else {
            currentItem = UnityEngine.Random.Range(0,Constant.TOTAL_ENVIRONMENT);
        }

        spawnTrain();

        // The old piece is hidden before the new one is shown, so drawing the same index again
        // leaves it active.
        EnvironmentItemArray[lastItem].SetActive(false);
        EnvironmentItemArray[currentItem].SetActive(true);

        // Flipping the selected environment item
        flipEnvironment();

        // Fill the spawn points for the first time
        if (spawnList[currentItem].Count == 0)
        {
            fillSpawnPoints();
        }

        if (onEnvironmentSpawnedEvent != null)
        {
            // The static event is null when nothing is subscribed, hence the check.
            onEnvironmentSpawnedEvent(spawnList[currentItem]);
        }
    }

    private void fillSpawnPoints()
    {
       
        foreach (Transform child in EnvironmentItemArray[currentItem].transform)
        {
            if (child.CompareTag("SpawnPoint"))
            {
                spawnList[currentItem].Add(child.gameObject);
            }
        }
    }

    private void flipEnvironment()
    {
        var currentScale = EnvironmentItemArray[currentItem].transform.localScale;
        // Random.Range(0,50) yields 0 to 49, so values above 25 (24 of the 50) mirror that axis, a
        // 48% chance on each axis.
        var xRandom = UnityEngine.Random.Range(0, FLIP_RANDOM);
        var yRandom = UnityEngine.Random.Range(0, FLIP_RANDOM);
        EnvironmentItemArray[currentItem].transform.localScale = new Vector3(xRandom > 25 ? -1 : 1, yRandom > 25 ? -1 : 1, currentScale.z);
    }

    private void repositionEnvironment()
    {
        setY(SPAWN_Y);
    }

    private void spawnTrain()
    {
        if(!tSpawnedOnce){
            tSpawnedOnce = true;
            return;
            }
            // In episode 1, piece 4 spawns a train only when a rail exists and has no child, that
            // is, no train is already on it.
            if(Constant.CURRENT_EP == 1 && currentItem == 4){
                var rail =  GameObject.FindGameObjectWithTag("rail");
                if(rail != null && rail.transform.childCount == 0)
                    rail.GetComponent<TrainSpawnerScript>().spawnTrain();
        }
    }
}
