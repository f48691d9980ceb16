/*
 * Forwards an NGUI click to the social manager's screenshot share.
 */
using UnityEngine;
using SA.Common.Pattern;

public class PostScreenShotBtn : MonoBehaviour {

    void OnClick()
    {
        SocialGroupManager.Instance.PostScreenshot();
    }
}
