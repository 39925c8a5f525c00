using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Reuses copies of prefabs. A recycled copy waits inactive in its prefab's pool until the next
/// Spawn; prefabs without a pool are simply instantiated, and their copies destroyed on Recycle.
/// </summary>
public static class ObjectPool {
	private static Dictionary<Component, List<Component>> pools = new Dictionary<Component, List<Component>>();
	private static Dictionary<GameObject, Component> spawnedFrom = new Dictionary<GameObject, Component>();
	
	public static void CreatePool<T>(T prefab) where T : Component {
		if (prefab != null && !pools.ContainsKey(prefab))
			pools.Add(prefab, new List<Component>());
	}
	
	public static T Spawn<T>(T prefab) where T : Component {
		return Spawn(prefab, Vector3.zero);
	}
	
	public static T Spawn<T>(T prefab, Vector3 position) where T : Component {
		List<Component> pool;
		T obj = null;
		if (pools.TryGetValue(prefab, out pool)) {
			// Copies destroyed with an earlier scene are dropped.
			while (obj == null && pool.Count > 0) {
				obj = pool[pool.Count - 1] as T;
				pool.RemoveAt(pool.Count - 1);
			}
		}
		if (obj == null) {
			obj = (T)Object.Instantiate(prefab, position, prefab.transform.rotation);
			if (pool != null)
				spawnedFrom[obj.gameObject] = prefab;
		}
		obj.transform.parent = null;
		obj.transform.position = position;
		obj.transform.rotation = prefab.transform.rotation;
		obj.gameObject.SetActive(true);
		return obj;
	}
	
	public static void Recycle<T>(this T obj) where T : Component {
		Component prefab;
		if (!spawnedFrom.TryGetValue(obj.gameObject, out prefab)) {
			Object.Destroy(obj.gameObject);
			return;
		}
		List<Component> pool = pools[prefab];
		if (!obj.gameObject.activeSelf && pool.Exists(c => c.gameObject == obj.gameObject))
			return;
		obj.transform.parent = null;
		obj.gameObject.SetActive(false);
		pool.Add(obj.gameObject.GetComponent(prefab.GetType().Name));
	}
}
