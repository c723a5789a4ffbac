// Stand-in for the pool classes of PoolManager (PathologicalGames) that the game's re-namespaced
// copy (src/com/game/Public/PoolManager/PoolManager.cs) leaves out: SpawnPoolsDict, SpawnPool and
// PrefabPool. Spawn reuses a despawned instance or makes a new one; Despawn deactivates it and
// keeps it for the next Spawn.
using System.Collections.Generic;
using UnityEngine;

namespace com.game.Public.PoolManager
{
    public class SpawnPoolsDict
    {
        private readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

        /// <summary>
        /// Makes a pool on a new GameObject "NamePool"; a live pool of that name is returned as it is.
        /// </summary>
        public SpawnPool Create(string poolName)
        {
            SpawnPool pool;
            if (pools.TryGetValue(poolName, out pool) && pool != null) return pool;
            GameObject go = new GameObject(poolName + "Pool");
            pool = go.AddComponent<SpawnPool>();
            pool.poolName = poolName;
            pools[poolName] = pool;
            return pool;
        }
    }

    public class SpawnPool : MonoBehaviour
    {
        public string poolName;

        private readonly List<PrefabPool> prefabPools = new List<PrefabPool>();

        /// <summary>
        /// The parent of every instance of this pool.
        /// </summary>
        public Transform group
        {
            get { return transform; }
        }

        public void CreatePrefabPool(PrefabPool prefabPool)
        {
            prefabPool.spawnPool = this;
            prefabPools.Add(prefabPool);
            prefabPool.Preload();
        }

        /// <summary>
        /// Returns an instance of prefab placed at position, or null when its pool is at its limit
        /// without FIFO. A prefab with no pool yet gets one.
        /// </summary>
        public Transform Spawn(Transform prefab, Vector3 position, Quaternion rotation)
        {
            PrefabPool prefabPool = prefabPools.Find(p => p.prefab == prefab);
            if (prefabPool == null)
            {
                prefabPool = new PrefabPool(prefab);
                CreatePrefabPool(prefabPool);
            }
            Transform instance = prefabPool.SpawnInstance();
            if (instance == null) return null;
            instance.parent = group;
            instance.position = position;
            instance.rotation = rotation;
            instance.gameObject.SetActive(true);
            return instance;
        }

        public void Despawn(Transform instance)
        {
            PrefabPool prefabPool = prefabPools.Find(p => p.spawned.Contains(instance));
            if (prefabPool == null)
            {
                Debug.LogWarning(poolName + ": " + instance.name + " was not spawned by this pool");
                return;
            }
            prefabPool.DespawnInstance(instance);
        }
    }

    public class PrefabPool
    {
        public Transform prefab;
        public int preloadAmount;
        public bool limitInstances;
        public int limitAmount;
        public bool limitFIFO;

        internal SpawnPool spawnPool;
        internal readonly List<Transform> spawned = new List<Transform>();
        internal readonly List<Transform> despawned = new List<Transform>();

        public PrefabPool(Transform prefab)
        {
            this.prefab = prefab;
        }

        internal void Preload()
        {
            int amount = preloadAmount;
            if (limitInstances && amount > limitAmount) amount = limitAmount;
            while (spawned.Count + despawned.Count < amount)
            {
                Transform instance = NewInstance();
                instance.gameObject.SetActive(false);
                despawned.Add(instance);
            }
        }

        internal Transform SpawnInstance()
        {
            Transform instance;
            if (despawned.Count > 0)
            {
                instance = despawned[0];
                despawned.RemoveAt(0);
            }
            else if (!limitInstances || spawned.Count < limitAmount)
            {
                instance = NewInstance();
            }
            else if (limitFIFO && spawned.Count > 0)
            {
                // At the limit, the oldest live instance is taken back and handed out again.
                instance = spawned[0];
                spawned.RemoveAt(0);
            }
            else
            {
                return null;
            }
            spawned.Add(instance);
            return instance;
        }

        internal void DespawnInstance(Transform instance)
        {
            spawned.Remove(instance);
            despawned.Add(instance);
            instance.gameObject.SetActive(false);
        }

        private Transform NewInstance()
        {
            GameObject go = Object.Instantiate(prefab.gameObject);
            go.transform.parent = spawnPool.group;
            return go.transform;
        }
    }
}
