using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pools copies of prefabs: an inactive copy is reused before a new one is made.
/// </summary>
public static class Spawner
{
    private static readonly Dictionary<GameObject, List<GameObject>> pools = new Dictionary<GameObject, List<GameObject>>();

    public static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation)
    {
        List<GameObject> pool;
        if (!pools.TryGetValue(prefab, out pool))
        {
            pool = new List<GameObject>();
            pools[prefab] = pool;
        }

        // Copies destroyed by a scene load compare equal to null.
        pool.RemoveAll(x => x == null);

        GameObject copy = pool.Find(x => !x.activeSelf);
        if (copy != null)
        {
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.SetActive(true);
            return copy;
        }

        copy = Object.Instantiate(prefab, position, rotation) as GameObject;
        pool.Add(copy);
        return copy;
    }

    /// <summary>
    /// Deactivates the copy, back into its pool.
    /// </summary>
    public static void Destroy(GameObject go)
    {
        go.SetActive(false);
    }
}
