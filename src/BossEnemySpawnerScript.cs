/*
 * Spawns a pooled air enemy about once a second while IsSpawning is true. Each enemy is wrapped in
 * a new parent object placed at the spawner's x and y with z -15 and mirrored for left-side
 * spawners, and then plays its entry animation at 0.75 speed.
 */
using UnityEngine;

public class BossEnemySpawnerScript : MonoBehaviour
{

    private float SPAWNUNIT_TIME = 1.0f;//Interms of seconds
    private float timer = 0.0f;
    private bool isSpawning = true;

    public EnemyScript airEnemyPrefabs;

    public bool isRight;
    // Use this for initialization
    void Start()
    {

    }


    // Update is called once per frame
    void Update()
    {


        if (isSpawning)
        {
            // timer resets to 0 and then gains this frame's delta, so spawns come roughly
            // SPAWNUNIT_TIME apart.
            if (timer >= SPAWNUNIT_TIME)
            {
                //Spawn Script
                timer = 0;          
                spawnEnemy();
            }
            timer += Time.deltaTime;
        }
    }


    void spawnEnemy()
    {                
        GameObject enemy = ObjectPool.Spawn(airEnemyPrefabs,transform.position).gameObject;
        GameObject parentObj = new GameObject();
        Vector3 parentPos = new Vector3(transform.position.x, transform.position.y, -15);
        // Parenting happens before the parent is moved and scaled, so those changes carry the
        // enemy with them.
        enemy.transform.parent=parentObj.transform;
        parentObj.transform.position = parentPos;        
        string animationName = "BossEnemySpawnRightAnim";        
        // A non-right spawner flips the parent on x and the enemy on y, so the one right-side
        // animation serves both sides.
        parentObj.transform.localScale = new Vector3((isRight==false)?-1:1, 1, 1);
        enemy.transform.localScale=new Vector3(1,(isRight==false)?-1:1,1);
        enemy.animation.Play(animationName);

        enemy.animation[animationName].speed = 0.75f;
    }


    public bool IsSpawning
    {
        get { return isSpawning; }
        set { isSpawning = value; }
    }

}
