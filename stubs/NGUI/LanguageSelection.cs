// Replacement for NGUI: LanguageSelection, the popup list component that shows the language in use and makes the picked one the language.
using UnityEngine;

public class LanguageSelection : MonoBehaviour
{
    UIPopupList popup;

    protected void Awake()
    {
        popup = GetComponent<UIPopupList>();
        popup.value = Localization.language;
        EventDelegate.Add(popup.onChange, Pick);
    }

    void Pick() { Localization.language = popup.value; }
}
