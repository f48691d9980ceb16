/*
 * Sets sprite names on a fixed array of NGUI sprites: either one name per sprite in order, ignored
 * unless the counts match, or the same name for all.
 */
using UnityEngine;

public class NGUISpriteChanger : MonoBehaviour {
    public UISprite[] targetSprites;

    public void ChangeSprite(params string[] spriteNames) {        
        if(targetSprites.Length != spriteNames.Length) {
            return;
        }
        for (int i = 0; i < targetSprites.Length; i++) {
            targetSprites[i].spriteName = spriteNames[i];
        }
    }

    public void ChangeAllSprite(string spriteName) {
        for (int i = 0; i < targetSprites.Length; i++) {
            targetSprites[i].spriteName = spriteName;
        }        
    }
}
