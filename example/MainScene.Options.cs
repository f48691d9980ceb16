// The start's "Main Scene", options: the language popup (NGUI's LanguageSelection, then the window's handler),
// the localization manager, the rate button's localized caption and the store page it opens.
using UnityEngine;
using static Scenes;

public static partial class MainScene
{
    static void BuildOptions()
    {
        options.rateUrl = "market://details?id=game.hop";
        Add<UILocalize>(Label("RateLbl", optionWindow.transform.Find("RateBtn").gameObject, "", 0, -60).gameObject).key = "pleaseRate";
        UIPopupList popup = Add<UIPopupList>(Sprite("LanguagePopup", optionWindow, "popup", 0, -300).gameObject);
        Add<LanguageSelection>(popup.gameObject);
        EventDelegate.Add(popup.onChange, options.ChanageLocalization);
        EventDelegate.Add(popup.onChange, Label("Lbl", popup.gameObject, "").SetCurrentSelection);
        Add<MyLocalizationManager>(Obj("MyLocalizationManager")).popupList = popup;
    }
}
