// Stand-in for PoolManager (Path-o-logical Games): PoolManager.Pools[name] is a pool of copies.
// Spawn hands out a despawned copy of the prefab again, or makes a new one (Object.Instantiate);
// Despawn deactivates a copy and keeps it for the next Spawn. The pools were objects of the scenes,
// which are not written: a pool is made on first use by its name.
using System.Collections.Generic;
using UnityEngine;

public static class PoolManager
{
    public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
}

public class SpawnPoolsDict
{
    private readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

    public SpawnPool this[string poolName]
    {
        get
        {
            // An unknown name makes an empty pool here; PoolManager's own Pools throws
            // KeyNotFoundException for it.
            if (!pools.TryGetValue(poolName, out SpawnPool pool))
                pools[poolName] = pool = new SpawnPool();
            return pool;
        }
    }

    public bool ContainsKey(string poolName)
    {
        return pools.ContainsKey(poolName);
    }
}

public class SpawnPool
{
    private readonly List<Transform> spawned = new List<Transform>();
    private readonly List<Transform> despawned = new List<Transform>();
    private readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();

    public Transform Spawn(Transform prefab)
    {
        return Spawn(prefab, Vector3.zero, Quaternion.identity);
    }

    public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
    {
        despawned.RemoveAll(copy => copy == null); // destroyed with their scene
        Transform instance = despawned.Find(copy => prefabOf[copy] == prefab);
        if (instance != null)
        {
            despawned.Remove(instance);
            instance.position = pos;
            instance.rotation = rot;
            instance.gameObject.SetActive(true);
        }
        else
        {
            instance = Object.Instantiate(prefab, pos, rot);
            prefabOf[instance] = prefab;
        }
        spawned.Add(instance);
        return instance;
    }

    public void Despawn(Transform instance)
    {
        if (!spawned.Remove(instance) || instance == null) return;
        instance.gameObject.SetActive(false);
        despawned.Add(instance);
    }

    public void DespawnAll()
    {
        foreach (Transform instance in spawned.ToArray())
            Despawn(instance);
    }

    public bool IsSpawned(Transform instance)
    {
        return spawned.Contains(instance);
    }
}
