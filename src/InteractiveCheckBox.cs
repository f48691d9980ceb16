/*
 * Wraps an NGUI toggle so each change calls back with this box's ID; SetCallbackMethod supplies
 * the callback, the label text and the ID.
 */
using UnityEngine;
using System;
using SA.Common.Pattern;

public class InteractiveCheckBox : MonoBehaviour
{
    System.Action<string> callBackMethod;

    public UIToggle uitoggle;
    public UILabel commentLbl;

    string checkBoxID;

    void Start()
    {
        // Registered in Start, so OnToggled fires on every change, checked or unchecked, and
        // passes no state.
        EventDelegate.Add(uitoggle.onChange, OnToggled);
    }

    public void SetCallbackMethod(System.Action<string> callBackMethod, string commentText = "", string checkboxid = "")
    {
        this.callBackMethod = callBackMethod;
        commentLbl.text = commentText;
        checkBoxID = checkboxid;
    }

    public void OnToggled()
    {
        if(callBackMethod != null)
            callBackMethod(checkBoxID);
    }
}
