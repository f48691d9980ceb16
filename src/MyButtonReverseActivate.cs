/*
 * Toggles the target GameObject's own active flag on each NGUI click; a null target is ignored.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/MyButtonReverseActivate")]
public class MyButtonReverseActivate : MonoBehaviour 
{
    public GameObject target;

    public void OnClick()
    {
        if (target != null)
        {
            NGUITools.SetActive(target, !target.activeSelf);
        }
    }
}
