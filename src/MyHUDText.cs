using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Floating text. Each Add shows a copy of labelTemplate (an inactive child label) that rises
/// riseSpeed units a second from this object and is destroyed when its time is up.
/// </summary>
public class MyHUDText : MonoBehaviour
{
    public UILabel labelTemplate;
    public float riseSpeed = 60f;

    class HudLabel
    {
        public UILabel lbl;
        public float endTime;
    }

    List<HudLabel> lHudLabel = new List<HudLabel>();

    public void Add(string text, Color color, float seconds)
    {
        HudLabel hLabel = new HudLabel();
        hLabel.lbl = NGUITools.AddChild(gameObject, labelTemplate.gameObject).GetComponent<UILabel>();
        hLabel.lbl.text = text;
        hLabel.lbl.color = color;
        hLabel.lbl.gameObject.SetActive(true);
        hLabel.endTime = Time.time + seconds;

        lHudLabel.Add(hLabel);
    }

    public void Add(string text, Color color, float seconds, int fontSize)
    {
        Add(text, color, seconds);
        lHudLabel[lHudLabel.Count - 1].lbl.fontSize = fontSize;
    }

    void Update()
    {
        for (int i = lHudLabel.Count - 1; i >= 0; i--)
        {
            if (Time.time >= lHudLabel[i].endTime)
            {
                Destroy(lHudLabel[i].lbl.gameObject);
                lHudLabel.RemoveAt(i);
            }
            else
            {
                lHudLabel[i].lbl.transform.localPosition += Vector3.up * riseSpeed * Time.deltaTime;
            }
        }
    }
}
