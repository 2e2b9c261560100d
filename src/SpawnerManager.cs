using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Object pool for prefabs. Destroy deactivates a spawned clone and keeps it under this object;
/// Instantiate hands back a kept clone of the same prefab, active again, before cloning a new one.
/// Instance is created on first use and belongs to the current scene, so the pool goes with it.
/// </summary>
public class SpawnerManager : MonoBehaviour
{
    private static SpawnerManager instance;

    public static SpawnerManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<SpawnerManager>();
            }
            if (instance == null)
            {
                instance = new GameObject("SpawnerManager").AddComponent<SpawnerManager>();
            }
            return instance;
        }
    }

    // Prefab of every clone made here, and the despawned clones waiting per prefab.
    private readonly Dictionary<GameObject, GameObject> prefabOfClone = new Dictionary<GameObject, GameObject>();
    private readonly Dictionary<GameObject, List<GameObject>> pools = new Dictionary<GameObject, List<GameObject>>();

    private void Awake()
    {
        instance = this;
    }

    public GameObject Instantiate(GameObject prefab)
    {
        GameObject clone = TakeFromPool(prefab);
        if (clone != null)
        {
            clone.transform.SetParent(null);
            clone.SetActive(true);
            return clone;
        }
        clone = UnityEngine.Object.Instantiate(prefab);
        prefabOfClone[clone] = prefab;
        return clone;
    }

    /// <summary>
    /// Position and rotation are applied before a reused clone is enabled.
    /// </summary>
    public GameObject Instantiate(GameObject prefab, Vector3 position, Quaternion rotation)
    {
        GameObject clone = TakeFromPool(prefab);
        if (clone == null)
        {
            clone = UnityEngine.Object.Instantiate(prefab);
            prefabOfClone[clone] = prefab;
        }
        else
        {
            clone.transform.SetParent(null);
        }
        clone.transform.position = position;
        clone.transform.rotation = rotation;
        clone.SetActive(true);
        return clone;
    }

    /// <summary>
    /// An object this pool did not make is only deactivated, since there is no prefab to reuse it
    /// for.
    /// </summary>
    public void Destroy(GameObject obj)
    {
        obj.SetActive(false);

        GameObject prefab;
        if (!prefabOfClone.TryGetValue(obj, out prefab))
        {
            return;
        }
        List<GameObject> pool;
        if (!pools.TryGetValue(prefab, out pool))
        {
            pool = new List<GameObject>();
            pools[prefab] = pool;
        }
        if (pool.Contains(obj))
        {
            return;
        }
        // Kept here so it no longer follows (or dies with) whatever it was attached to.
        obj.transform.SetParent(transform);
        pool.Add(obj);
    }

    private GameObject TakeFromPool(GameObject prefab)
    {
        List<GameObject> pool;
        if (!pools.TryGetValue(prefab, out pool))
        {
            return null;
        }
        while (pool.Count > 0)
        {
            GameObject clone = pool[pool.Count - 1];
            pool.RemoveAt(pool.Count - 1);
            // A clone destroyed for real, or enabled again by someone else, is not handed out.
            if (clone != null && !clone.activeSelf)
            {
                return clone;
            }
        }
        return null;
    }
}
