/*
 * Creates a pool for the train prefab at start. spawnTrain takes an instance from the pool, turns
 * its collider and renderer back on, and hides its AnimatedSprite child. It then attaches the
 * train at the spawner's origin with zero rotation.
 */
using UnityEngine;

public class TrainSpawnerScript : MonoBehaviour {
    [SerializeField]
    EnemyScript TrainPrefab;


	// Use this for initialization
	void Start () {
        ObjectPool.CreatePool(TrainPrefab);
	}

    public void spawnTrain()
    {
        GameObject train = ObjectPool.Spawn(TrainPrefab, new Vector3(1000, 1000, 0)).gameObject;
        train.collider.enabled = true;
        train.renderer.enabled = true;
        train.transform.FindChild("AnimatedSprite").gameObject.SetActive(false);
        // Parenting comes first, so the zeroed local position and angles that follow place the
        // train at the spawner.
        train.transform.parent = this.gameObject.transform;  
        train.transform.localPosition = new Vector3(0, 0, 0);
        train.transform.localEulerAngles = new Vector3(0, 0, 0);
        print("spawning!!!!!!!!");



    }

	// Update is called once per frame
	void Update () {
	
	}
}
