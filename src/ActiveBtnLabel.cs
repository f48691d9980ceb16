/*
 * Groups a label and a button reference for other components.
 */
using UnityEngine;
using SA.Common.Pattern;

public class ActiveBtnLabel : MonoBehaviour 
{
    public UILabel commentLbl;
    public UIButton uibutton;
}
