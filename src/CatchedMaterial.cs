/*
 * Only holds a public material and transform reference; no methods.
 */
using UnityEngine;

public class CatchedMaterial : MonoBehaviour 
{
	public Material catchedMaterial;
	public Transform mTrans;
}
