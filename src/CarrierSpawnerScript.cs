/*
 * Periodically spawns a pooled enemy at this object and plays a named animation on it under a
 * fresh parent placed at the spawn point.
 */
using UnityEngine;

public class CarrierSpawnerScript : MonoBehaviour {

	float timer = 0f;

  
	public EnemyScript airEnemyPrefabs;
	public float SPAWNUNIT_TIME = 6;
	public float ANIM_SPEED = 1;
	string animName = "CarrierAnim";
	
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// The timer resets every SPAWNUNIT_TIME seconds even when the y check skips the spawn, so
		// missed spawns are not saved up.
		if (timer >= SPAWNUNIT_TIME) {
			timer = 0;
			if (gameObject.transform.position.y < 900) {
				spawnEnemy ();
			}
		}	
		timer += Time.deltaTime;
	}
	
	void spawnEnemy() {
		GameObject spawnObj = ObjectPool.Spawn<EnemyScript>(airEnemyPrefabs, transform.position).gameObject;
		(spawnObj.transform.GetComponent<EnemyScript> ()).deathAnimation.Sprite.spriteId = 11; 
		GameObject parentObj = new GameObject ();

		Vector3 posVect = new Vector3 (transform.position.x, transform.position.y, -15f);
		
		spawnObj.transform.parent = parentObj.transform;
		parentObj.transform.position = posVect;
		spawnObj.animation.Play (animName);
		spawnObj.animation [animName].speed = ANIM_SPEED;
		
	}
}
