/*
 * Keeps the background set for the current skin on screen. It spawns that set on Start, then on
 * each skin-change event despawns the old set and spawns the new one.
 */
using UnityEngine;

public class SkinBackgroundManager : MonoBehaviour 
{
    /// <summary>
    /// Indexed by the integer value of SkinType, so element order must match the enum.
    /// </summary>
    public BackgroundSpawnManager[] skinBgManagers; 

    SkinManager.SkinType spawnedSkin;

    void Start ()
    {
        SkinManager.OnChangeSkinType += OnChangeSkin;
        SpawnBg(SkinManager.curSkintype);
    }

    void OnDestroy ()
    {
        SkinManager.OnChangeSkinType -= OnChangeSkin;
    }

    void OnChangeSkin(SkinManager.SkinType stype)
    {
        // Skips unchanged skins so the shown set isn't despawned and respawned.
        if (spawnedSkin == stype)
            return; 

        // hide spawned background
        skinBgManagers[(int)spawnedSkin].DespawnAll();

        // spawn new background
        SpawnBg(stype); 
    }

    void SpawnBg(SkinManager.SkinType stype)
    {
        skinBgManagers[(int)stype].SpawnBG();
        spawnedSkin = stype;
    }
}
