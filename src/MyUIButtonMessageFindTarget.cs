/*
 * Forwards one chosen NGUI input event to a named method on a target object through SendMessage,
 * passing this object as the argument. The target can be assigned directly, or found in Start by
 * object name first and by tag second. If it is still unset at send time, this object is used.
 * Each event handler checks that the component is enabled and that the event matches the trigger
 * before calling Send.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/MyButton Message Find Target")]
public class MyUIButtonMessageFindTarget : MonoBehaviour {
    public enum Trigger
    {
        OnClick,
        OnMouseOver,
        OnMouseOut,
        OnPress,
        OnRelease,
        OnDoubleClick,
    }

    public GameObject target;
    public string targetGOName;
    public string targetTag;
    /// <summary>
    /// Name of the function to call on the target.
    /// </summary>
    public string functionName;
    public Trigger trigger = Trigger.OnClick;
    public bool includeChildren = false;

    [System.NonSerialized]
    bool mStarted = false;
    bool mHighlighted = false;

    void Start () {
        mStarted = true;
        if (target == null)
        {
            if (!string.IsNullOrEmpty(targetGOName)) {
                target = GameObject.Find(targetGOName);
            } else if (!string.IsNullOrEmpty(targetTag)) {
                target = GameObject.FindGameObjectWithTag(targetTag);
            }
        }            
    }
    
    void OnEnable () 
    {
	    // Only when the object was highlighted before: the current highlight is replayed, so an
	    // OnMouseOut trigger fires if the pointer left while the component was disabled.
	    if (mStarted && mHighlighted) OnHover(UICamera.IsHighlighted(gameObject));
    }

    void OnHover (bool isOver)
    {
        if (enabled)
        {
            if ((isOver && trigger == Trigger.OnMouseOver) || (!isOver && trigger == Trigger.OnMouseOut)) Send();
            // Records the last hover state for OnEnable.
            mHighlighted = isOver;
        }
    }

    void OnPress (bool isPressed)
    {
        if (enabled)
        {
            if ((isPressed && trigger == Trigger.OnPress) || (!isPressed && trigger == Trigger.OnRelease)) Send();
        }
    }

    void OnClick () { if (enabled && trigger == Trigger.OnClick) Send(); }
    void OnDoubleClick () { if (enabled && trigger == Trigger.OnDoubleClick) Send(); }

    /// <summary>
    /// Send the notification.
    /// </summary>
    void Send ()
    {
        if (string.IsNullOrEmpty(functionName)) return;
        if (target == null) target = gameObject;

        if (includeChildren)
        {
            // GetComponentsInChildren includes the target itself, so the target and its
            // descendants all receive the message.
            Transform[] transforms = target.GetComponentsInChildren<Transform>();

            for (int i = 0, imax = transforms.Length; i < imax; ++i)
            {
                Transform t = transforms[i];
                t.gameObject.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
            }
        }
        else
        {
            target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
        }
    }
}
