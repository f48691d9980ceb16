// Replacement for NGUI: the widgets the scripts use (UIRect, UIWidget, UILabel, UISprite, UITexture, UIProgressBar, UIPanel), holding their state.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public Transform cachedTransform { get { return transform; } }
    public GameObject cachedGameObject { get { return gameObject; } }
}

public class UIWidget : UIRect
{
    public Color color = Color.white;
    public int width = 100;
}

public class UILabel : UIWidget
{
    public string text = "";
    public int fontSize = 16;

    // an onChange handler of a popup list: the label shows the choice, in the language in use if the list asks so
    public void SetCurrentSelection()
    {
        UIPopupList list = UIPopupList.current;
        if (list == null) return;
        text = list.isLocalized ? Localization.Get(list.value) : list.value;
    }
}

public class UISprite : UIWidget
{
    public string spriteName;
    [SerializeField] float fill = 1f;

    public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UIProgressBar : MonoBehaviour
{
    [SerializeField] float progress = 1f;

    public float value { get { return progress; } set { progress = Mathf.Clamp01(value); } }
}

public class UIDrawCall
{
    public enum Clipping { None, SoftClip }
}

public class UIPanel : UIRect
{
    public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;
}
