// Stand-in for PathologicalGames PoolManager: the pools by name, and SpawnPool, which reuses despawned instances.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }

    public class SpawnPoolsDict
    {
        readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

        public SpawnPool this[string key]
        {
            get
            {
                if (!TryGetValue(key, out SpawnPool pool))
                    throw new KeyNotFoundException("PoolManager: no pool named '" + key + "'");
                return pool;
            }
        }

        public bool TryGetValue(string key, out SpawnPool pool)
        {
            return pools.TryGetValue(key, out pool) && pool != null;
        }

        internal void Add(SpawnPool pool) { pools[pool.poolName] = pool; }

        internal void Remove(SpawnPool pool)
        {
            if (pools.TryGetValue(pool.poolName, out SpawnPool p) && ReferenceEquals(p, pool)) pools.Remove(pool.poolName);
        }
    }

    public class SpawnPool : MonoBehaviour
    {
        public string poolName = "";

        readonly Dictionary<Transform, List<Transform>> despawned = new Dictionary<Transform, List<Transform>>();
        readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();
        readonly HashSet<Transform> spawned = new HashSet<Transform>();
        int made;

        void Awake()
        {
            if (string.IsNullOrEmpty(poolName)) poolName = gameObject.name;
            PoolManager.Pools.Add(this);
        }

        void OnDestroy() { PoolManager.Pools.Remove(this); }

        public Transform Spawn(Transform prefab) { return Spawn(prefab, Vector3.zero, Quaternion.identity, null); }

        public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot) { return Spawn(prefab, pos, rot, null); }

        /// <summary>
        /// Spawn here has no preload, instance limit or culling: it reuses the oldest despawned
        /// instance of the prefab, else makes a new one, however many already exist.
        /// </summary>
        public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot, Transform parent)
        {
            if (!despawned.TryGetValue(prefab, out List<Transform> free))
                despawned[prefab] = free = new List<Transform>();
            free.RemoveAll(t => t == null);
            Transform inst;
            if (free.Count > 0)
            {
                inst = free[0];
                free.RemoveAt(0);
            }
            else
            {
                inst = Object.Instantiate(prefab);
                inst.name = prefab.name + (++made).ToString("000");
                prefabOf[inst] = prefab;
            }
            inst.parent = parent != null ? parent : transform;
            inst.position = pos;
            inst.rotation = rot;
            spawned.Add(inst);
            inst.gameObject.SetActive(true);
            inst.gameObject.BroadcastMessage("OnSpawned", SendMessageOptions.DontRequireReceiver);
            return inst;
        }

        public bool IsSpawned(Transform instance) { return instance != null && spawned.Contains(instance); }

        public void Despawn(Transform instance) { Despawn(instance, transform); }

        public void Despawn(Transform instance, Transform parent)
        {
            if (!spawned.Remove(instance))
            {
                Debug.LogError("SpawnPool " + poolName + ": " + (instance == null ? "null" : instance.name) + " was not spawned by this pool");
                return;
            }
            instance.gameObject.BroadcastMessage("OnDespawned", SendMessageOptions.DontRequireReceiver);
            instance.parent = parent;
            instance.gameObject.SetActive(false);
            despawned[prefabOf[instance]].Add(instance);
        }
    }
}
