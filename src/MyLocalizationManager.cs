/*
 * Chooses the UI language once in Awake. If a language is already saved under a tag built from the
 * save config, it is loaded and applied. Otherwise one is picked from the system language, saved
 * through the lang setter, shown in the popup list and applied. OnLocalize keeps the saved value
 * in step with later language changes.
 */
using UnityEngine;
using SA.Common.Pattern;

public class MyLocalizationManager : MonoBehaviour {
    public UIPopupList popupList;
    private SaveConfig sConfig;
    private string sTagLocalization;
    private string _lang;
    
    /// <summary>
    /// Setting this property saves the new value under the tag at once, which is how the fallback
    /// branch in Awake stores its choice.
    /// </summary>
    private string lang {
        get {
            return _lang;
        }
        set {
            _lang = value;
            ES2.Save(_lang, sTagLocalization);
        }
    }

    void Awake() {
        sConfig = Singleton<SaveConfig>.Instance;
        sTagLocalization = sConfig.MakeTag_DefaultPass("MyLocalizationManager", sTagLocalization);


        if(ES2.Exists(sTagLocalization)) {
            _lang = ES2.Load<string>(sTagLocalization);     
            Localization.language = _lang;                   
        } else {            
            // Only Korean, Chinese, German, Japanese, Russian and French map to themselves; any
            // other system language falls back to English.
            if (Application.systemLanguage == SystemLanguage.Korean) {
                lang = Localization.language = "Korean";
            } else if (Application.systemLanguage == SystemLanguage.Chinese) {
                lang = "Chinese";
            } else if (Application.systemLanguage == SystemLanguage.German) {
                lang = "German";
            } else if (Application.systemLanguage == SystemLanguage.Japanese) {
                lang = "Japanese";
            } else if (Application.systemLanguage == SystemLanguage.Russian) {
                lang = "Russian";
            } else if (Application.systemLanguage == SystemLanguage.French) {
                lang = "French";
            } else {
                lang = "English";
            }
            popupList.isLocalized = true;
            popupList.value = _lang;
            Localization.language = _lang;
        }
    }

    void OnLocalize() {
        _lang = Localization.language;
        // Writes the value directly rather than through the setter, but it is saved under the same
        // tag.
        ES2.Save(_lang, sTagLocalization);
    }
}
