// Stand-in for the Google+ account API (GooglePlusAPI): logs the request.
using SA.Common.Pattern;
using UnityEngine;

public class GooglePlusAPI : Singleton<GooglePlusAPI>
{
    public void ClearDefaultAccount() { Debug.Log("GooglePlusAPI.ClearDefaultAccount()"); }
}
