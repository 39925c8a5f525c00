using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// Runs a level's enemies. The episode's waves come from Resources/LevelData: ground and sea units
/// wait in their queues for the environment to place them, air waves are spawned at the top of
/// the screen, and after the last wave the scroll stops and the episode's boss comes.
/// </summary>
public class EnemyContaierHandler : MonoBehaviour {
	
	private const string LEVEL_DATA = "LevelData";
	private const float SPAWN_MARGIN = 50;
	
	public Queue<EnemyDefinition> groundEnemies;
	public Queue<EnemyDefinition> seaEnemies;
	private List<EnemyDefinition> airWaves;
	public bool pauseSpawning = false;
	
	/// <summary>
	/// Indexed by EnemyDefinition.PrefabId.
	/// </summary>
	public EnemyScript[] enemyPrefabs;
	public GameObject boss;
	public EnvironmentControllerScript environment;
	public ParallaxHandler parallax;
	private int bossPartsLeft;
	
	void Awake () {
		Constant.EnemyDeathCount = 0;
		Constant.GroundEnemyCount = 0;
		groundEnemies = new Queue<EnemyDefinition>();
		seaEnemies = new Queue<EnemyDefinition>();
		airWaves = new List<EnemyDefinition>();
		foreach (EnemyScript prefab in enemyPrefabs)
			ObjectPool.CreatePool(prefab);
		
		TextAsset data = Resources.Load(LEVEL_DATA) as TextAsset;
		Dictionary<string, List<EnemyDefinition>> episodes = JsonMapper.ToObject<Dictionary<string, List<EnemyDefinition>>>(data.text);
		foreach (EnemyDefinition definition in episodes[Constant.CURRENT_EP.ToString()]) {
			switch (definition.location) {
			case Constant.EnemyLocation.GROUND:
				groundEnemies.Enqueue(definition);
				break;
			case Constant.EnemyLocation.SEA:
				seaEnemies.Enqueue(definition);
				break;
			default:
				airWaves.Add(definition);
				break;
			}
		}
	}
	
	void Start () {
		StartCoroutine(spawnWaves());
	}
	
	IEnumerator spawnWaves() {
		foreach (EnemyDefinition wave in airWaves) {
			for (int i = 0; i < wave.count; i++) {
				while (pauseSpawning) {
					yield return null;
				}
				yield return Constant._sync(this);
				GameObject enemy = spawnEnemy(wave);
				enemy.transform.position = new Vector3(Constant.SCREEN_WIDTH / 2 + wave.positionOffset, Constant.SCREEN_HEIGHT + SPAWN_MARGIN, enemy.transform.position.z);
				yield return new WaitForSeconds(wave.delayBetweenEachSpawn);
			}
			yield return new WaitForSeconds(wave.waitAfterSpawn);
		}
		
		environment.stopEnvironmentSpawining();
		environment.stopEnvironmentCreation();
		parallax.stopParallax();
		yield return new WaitForSeconds(Constant.BOSS_STOPTIME);
		startBoss();
	}
	
	/// <summary>
	/// Takes a unit of the definition's prefab from its pool, ready to fight with the definition's
	/// bullet pattern, and counts it for the level's stars.
	/// </summary>
	public GameObject spawnEnemy(EnemyDefinition definition) {
		EnemyScript enemy = ObjectPool.Spawn(enemyPrefabs[definition.PrefabId]);
		// Pooled units may come back used.
		enemy.collider.enabled = true;
		enemy.renderer.enabled = true;
		enemy.deathAnimation.gameObject.SetActive(false);
		foreach (Cannon cannon in enemy.cannons()) {
			cannon.mBulletPattern = definition.bulletPattern;
			if (!cannon.isTriggerOn)
				cannon.triggerOn();
		}
		if (definition.type == Constant.EnemyType.Bonus) {
			// The bonus flies in first; its AnimationEnded lets the waves go on.
			pauseSpawning = true;
			enemy.GetComponent<BonusEnemyScript>().spawner = this;
		}
		Constant.GroundEnemyCount++;
		return enemy.gameObject;
	}
	
	private void startBoss() {
		boss.SetActive(true);
		int level = Constant.CURRENT_LVL;
		if (boss.GetComponent<BossScript>() != null) {
			boss.GetComponent<BossScript>().startBoss(true, level, level);
		} else if (boss.GetComponent<Boss5Script>() != null) {
			boss.GetComponent<Boss5Script>().startBoss(true, level, level);
		} else {
			bossPartsLeft = countParts(boss.transform);
			CollisionParentScript.onPartDestroyedEvent += onBossPartDestroyed;
		}
	}
	
	private int countParts(Transform node) {
		int count = node.GetComponent<CollisionParentScript>() != null ? 1 : 0;
		foreach (Transform child in node)
			count += countParts(child);
		return count;
	}
	
	private void onBossPartDestroyed() {
		if (--bossPartsLeft == 0)
			boss.GetComponent<BaseBossScript>().onLevelComplete();
	}
	
	void OnDestroy() {
		CollisionParentScript.onPartDestroyedEvent -= onBossPartDestroyed;
	}
}
