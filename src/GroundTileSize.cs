/*
 * Holds a tile's height and X/Z widths as per-object fields.
 */
using UnityEngine;
using AdvancedInspector;

public class GroundTileSize : MonoBehaviour
{
	public float height;
	public float widthX;
	public float widthZ;
}
