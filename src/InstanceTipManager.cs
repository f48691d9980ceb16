/*
 * Spawns one-time tips and uses ES2 to remember which have been seen. Awake builds a save tag for
 * each prefab index and instantiates each tip whose flag is missing or false. InstanceTipItem
 * later calls SaveTip with its TipType as the index, so the TipType order must match the
 * TipPrefabs order.
 */
using UnityEngine;

using SA.Common.Pattern;

public class InstanceTipManager : Singleton<InstanceTipManager>
{
    public enum TipType
    {
        Tip1,
        Tip2,
        Tip3,
        Tip4,
        Tip5,
        Tip6,
        Tip7,
        Tip8,
        Tip9,
        Tip10
    }

    public string savetagPrefix;
    public string filename;

    public Transform[] TipPrefabs;
    public Transform[] spawnPos;

    private SaveConfig sConfig;
    private string[] saveTags;

    private bool error = false;

    void Awake()
    {
        // A length mismatch only stops spawning in MakeTip; tags are still built and saved.
        if (TipPrefabs.Length != spawnPos.Length)
        {
            error = true;
        }

        sConfig = SaveConfig.Instance;

        saveTags = new string[TipPrefabs.Length];

        for (int i = 0; i < TipPrefabs.Length; i++)
        {
            saveTags[i] = sConfig.MakeTag_DefaultPass(filename, savetagPrefix + i);

            if (ES2.Exists(saveTags[i]))
            {
                if (ES2.Load<bool>(saveTags[i]) == false)
                {
                    MakeTip(i);
                }
            }
            else
            {
                MakeTip(i);

                // A first run stores false, so the tip keeps appearing on later loads until
                // SaveTip writes true.
                ES2.Save(false, saveTags[i]);
            }
        }
    }

    void MakeTip(int index)
    {
        if (error)
        {
            return;
        }

        Transform MakeTransform = Object.Instantiate(TipPrefabs[index]);
        MakeTransform.parent = spawnPos[index];
        MakeTransform.localPosition = Vector3.zero;
        MakeTransform.localScale = Vector3.one;
    }

    public void SaveTip(int index)
    {
        ES2.Save(true, saveTags[index]);
    }
}
