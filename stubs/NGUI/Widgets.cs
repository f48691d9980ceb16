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

    public void SetCurrentSelection()
    {
        UIPopupList p = UIPopupList.current;
        if (p != null) text = p.isLocalized ? Localization.Get(p.value) : p.value;
    }
}

public class UISprite : UIWidget
{
    public string spriteName;
    [SerializeField] float mFillAmount = 1f;

    public float fillAmount { get { return mFillAmount; } set { mFillAmount = NGUIMath.Clamp01(value); } }
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UIProgressBar : MonoBehaviour
{
    [SerializeField] float mValue = 1f;

    public float value { get { return mValue; } set { mValue = NGUIMath.Clamp01(value); } }
}

public class UIDrawCall
{
    public enum Clipping { None = 0, SoftClip = 3 }
}

public class UIPanel : UIRect
{
    public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;
}
