/*
 * Scrolls the material's main texture offset by offsetSpeed per second, so the scroll rate does
 * not depend on frame rate.
 */
using UnityEngine;

// Sea는 Material Offset으로 구현.
public class MyMaterialTextureOffset : MonoBehaviour {

    public Material mat;

    public Vector2 offsetSpeed;

    private void Start() {

    }

    private void Update() {
        Vector2 offset = mat.mainTextureOffset;
        offset += offsetSpeed * Time.deltaTime;

        mat.mainTextureOffset = offset;
    }
}
