/*
 * On an NGUI click, either flips the enabled state of each listed component or sets all of them to
 * activeState, depending on isPingpong.
 */
using UnityEngine;
using SA.Common.Pattern;
using AdvancedInspector;

[AdvancedInspector]
public class ChangeComponentActive : MonoBehaviour
{
    [Inspect]
    public MonoBehaviour[] targetComponents;

    [Inspect]
    public bool isPingpong;

    [Inspect("CheckPingpong", false)]
    public bool activeState;

    bool CheckPingpong()
    {
        return isPingpong;
    }
	
    void Start()
    {
    }

	void OnClick () 
    {
        if(isPingpong)
        {
            for(int i = 0; i < targetComponents.Length; i++)
            {
                // Each component toggles on its own, so mixed states stay mixed: an enabled one
                // and a disabled one swap.
                targetComponents[i].enabled = !targetComponents[i].enabled;
            }
        }
        else
        {
            for (int i = 0; i < targetComponents.Length; i++)
            {
                targetComponents[i].enabled = activeState;
            }
        }
    }
}
