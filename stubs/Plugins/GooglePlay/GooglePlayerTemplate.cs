// Stand-in for the Google Play games player record (GooglePlayerTemplate).
using UnityEngine;

public class GooglePlayerTemplate
{
    public string playerId, name;
    public bool hasIconImage;
    public Texture2D icon;

    public GooglePlayerTemplate(string playerId, string name, bool hasIconImage)
    {
        this.playerId = playerId;
        this.name = name;
        this.hasIconImage = hasIconImage;
        // No player picture is ever loaded into it.
        if (hasIconImage) icon = new Texture2D(64, 64, TextureFormat.RGB24, false) { name = "icon_" + playerId };
    }
}
