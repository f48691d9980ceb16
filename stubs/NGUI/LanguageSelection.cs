// Replacement for NGUI: LanguageSelection, the popup list component that lists the known languages and sets Localization.language.
using System.Collections.Generic;
using UnityEngine;

public class LanguageSelection : MonoBehaviour
{
    protected void Awake()
    {
        UIPopupList list = GetComponent<UIPopupList>();
        list.items = new List<string>(Localization.knownLanguages);
        list.value = Localization.language;
        EventDelegate.Add(list.onChange, OnChange);
    }

    void OnChange() { Localization.language = UIPopupList.current.value; }
}
