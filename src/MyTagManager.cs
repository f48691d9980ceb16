using UnityEngine;
using SA.Common.Pattern;
/// <summary>
/// 
/// 등록된 태그 이외의 태그를 사용 할 수 없다는 제한이 생기지만,
/// 그동안의 불편한 태그매니저들을 수정할 수 있음
/// 
/// </summary>
public class MyTagManager : Singleton<MyTagManager>
{
    /// <summary>
    /// These must match tags registered in the Unity project, or tag comparisons never match.
    /// </summary>
    public static string Tag_DespawnBoundary = "despawnBD";
    public static string Tag_TrackItem = "trackitem";
    public static string Tag_Player = "player";
    public static string Tag_CoinCollect = "coincollect";
    public static string Tag_BonusScore = "bonusItem";
    public static string Tag_Ground = "ground";

    public static string Layer_Player = "Player";
    public static string Layer_TrackItem = "TrackItem";

    [HideInInspector]
    public int Index_Layer_Player = 0;
    [HideInInspector]
    public int Index_Layer_TrackItem = 0;

    /// <summary>
    /// NameToLayer returns -1 for a layer name the project does not define.
    /// </summary>
    void Awake()
    {
        Index_Layer_Player = LayerMask.NameToLayer(Layer_Player);
        Index_Layer_TrackItem = LayerMask.NameToLayer(Layer_TrackItem);
    }


}
