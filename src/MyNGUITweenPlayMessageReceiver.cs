/*
 * Keeps the sibling tweener idle until a ForwardPlay or BackPlay message arrives, then enables it
 * and plays it in that direction.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/MyNGUITweenPlayMessageReceiver")]
[RequireComponent(typeof(UITweener))]
public class MyNGUITweenPlayMessageReceiver : MonoBehaviour
{
    UITweener tweener;
    void Awake()
    {
        tweener = GetComponent<UITweener>();
        tweener.enabled = false;
    }

    void ForwardPlay()
    {
        tweener.enabled = true;
        tweener.Play(true);
    }

    void BackPlay()
    {
        tweener.enabled = true;
        tweener.Play(false);
    }
}
