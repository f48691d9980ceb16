using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;

/// <summary>
/// The scenery of one skin. SpawnBG takes each prefab from the pool and places it under this
/// object where the prefab itself stands; DespawnAll returns them all.
/// </summary>
public class BackgroundSpawnManager : MonoBehaviour
{
    public SpawnPool bgPool;
    public Transform[] bgPrefs;

    List<Transform> lSpawnedBG = new List<Transform>();

    public void SpawnBG()
    {
        for (int i = 0; i < bgPrefs.Length; i++)
        {
            Transform t = bgPool.Spawn(bgPrefs[i]);
            t.parent = transform;
            t.localPosition = bgPrefs[i].localPosition;
            t.localRotation = bgPrefs[i].localRotation;
            t.localScale = bgPrefs[i].localScale;

            lSpawnedBG.Add(t);
        }
    }

    public void DespawnAll()
    {
        for (int i = 0; i < lSpawnedBG.Count; i++)
        {
            bgPool.Despawn(lSpawnedBG[i]);
        }
        lSpawnedBG.Clear();
    }
}
