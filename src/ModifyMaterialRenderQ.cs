/*
 * Sets the render queue of the renderer's material to renderQ once in Awake, optionally logging
 * the result.
 */
using UnityEngine;

public class ModifyMaterialRenderQ : MonoBehaviour
{
    public bool isSharedMaterial;
    public int renderQ;

    public bool isDisplayDebug;

    void Awake()
    {
        if (isSharedMaterial)
        {
            // sharedMaterial changes the asset used by every renderer that shares it, while
            // material in the else branch gives this renderer its own copy.
            GetComponent<Renderer>().sharedMaterial.renderQueue = renderQ;

            if (isDisplayDebug)
            {
                DebugLog.PlugIn("sharedMaterial.renderQueue : " + GetComponent<Renderer>().sharedMaterial.renderQueue);
            }
        }
        else
        {
            GetComponent<Renderer>().material.renderQueue = renderQ;

            if (isDisplayDebug)
            {
                DebugLog.PlugIn("material.renderQueue : " + GetComponent<Renderer>().material.renderQueue);
            }
        }
    }
}
