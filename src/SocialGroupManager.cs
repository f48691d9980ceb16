/*
 * Handles social actions behind UI buttons: opening the store and Facebook pages with an analytics
 * event, sharing a link, showing achievements, and sharing a screenshot. Most actions play a click
 * sound first. The screenshot path waits for the end of the frame in a coroutine, copies the
 * screen into a texture, hands it to a share intent and then destroys the texture.
 */
using System.Collections;

using System.Collections.Generic;

using SA.Common.Pattern;

using UnityEngine;

public class SocialGroupManager : Singleton<SocialGroupManager>
{

    public string facebookpage = "https://www.facebook.com/melvaviagame";

    public string PlusUrl = "https://play.google.com/store/apps/details?id=melvavia.game.eggstar";

    /// <summary>
    /// Lets OnEnable skip the first enable, which Unity runs before Start; Start then calls
    /// OnEnable by hand.
    /// </summary>
    bool isStarted;

    void Start()
    {
        isStarted = true;
        OnEnable();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        PlusButtonActive(false);
    }
    void OnEnable()
    {
        if (!isStarted)
            return;

        PlusButtonActive(true);
    }




    public void ShowAchievementsUI()
    {
        MySoundManager.Instance.SoundEffect(SEffectType.Click_1);
        GooglePlayManager.Instance.ShowAchievementsUI();
    }

    public void PlusButtonActive(bool isShow)
    {

    }

    public void SocialShare()
    {
        MySoundManager.Instance.SoundEffect(SEffectType.Click_1);

        AndroidSocialGate.StartShareIntent("This is Awesome Game", PlusUrl, string.Empty);

    }

  
    public void PostScreenshot()
    {
        StartCoroutine(IPostScreenshot());
    }

    IEnumerator IPostScreenshot()
    {
        // Reading pixels from the screen is only valid once the frame has been rendered, so the
        // capture waits for the end of the frame.
        yield return new WaitForEndOfFrame();

        var width = Screen.width;
        var height = Screen.height;
        // Sized to the full screen in RGB24 with no mipmaps; ReadPixels fills it from the
        // bottom-left origin.
        var tex = new Texture2D(width, height, TextureFormat.RGB24, false);

        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();

        AndroidSocialGate.StartShareIntent("Hello Share Intent", PlusUrl, tex, string.Empty);

        Destroy(tex);
    }

    public void OpenGoogleStorePage()
    {
        MySoundManager.Instance.SoundEffect(SEffectType.Click_1);
        Application.OpenURL(PlusUrl);
        AndroidGoogleAnalytics.Instance.SendEvent(MasterGameManager.GameName + "OptionWindow", "Open Page", "OpenGooglePlusPage");
    }
    public void OpenFaceBookPage()
    {
        MySoundManager.Instance.SoundEffect(SEffectType.Click_1);
        Application.OpenURL(facebookpage);
        AndroidGoogleAnalytics.Instance.SendEvent(MasterGameManager.GameName + "OptionWindow", "Open Page", "OpenFaceBookPage");
    }
}//CLASS
