/*
 * Spawns one HUD text object under the HUD root and keeps it tracking a world target seen by
 * another camera. Start instantiates the prefab, attaches a follower set with the target and both
 * cameras, and caches the text component that both AddText overloads forward to.
 */
using UnityEngine;

public class HudTextManager : MonoBehaviour
{
    public GameObject hudTextPrefab;
    public Transform hudTextTargetPos;


    public Camera targetsCamera;
    public Camera uiCamera;

    FollowDifferentCameraTarget ufTarget;
    MyHUDText hText;
    void Start()
    {
        GameObject go = NGUITools.AddChild(HUDRoot.go, hudTextPrefab);

        ufTarget = go.AddComponent<FollowDifferentCameraTarget>();


        ufTarget.target = hudTextTargetPos;
        ufTarget.targetCamera = targetsCamera;
        ufTarget.followerCamera = uiCamera;

        hText = go.GetComponent<MyHUDText>();
    }

    public void SetCamera(Camera targetsCamera, Camera uiCamera)
    {
        this.targetsCamera = targetsCamera;
        this.uiCamera = uiCamera;
        // Before Start runs there is no follower yet, so only the fields change and Start applies
        // them later.
        if (ufTarget)
        {
            ufTarget.target = hudTextTargetPos;

            ufTarget.targetCamera = targetsCamera;
            ufTarget.followerCamera = uiCamera;
        }
    }

    public void AddText(string text, Color col, float time)
    {
        hText.Add(text, col, time);
    }


    public void AddText(string text, Color col, float time, int fontSize)
    {
        hText.Add(text, col, time, fontSize);
    }



    public void DestroyHudText()
    {
        GameObject.DestroyObject(hText.gameObject);
    }

}//end class HudTextManager
