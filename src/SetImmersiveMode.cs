/*
 * Turns on the platform's immersive mode through its shared manager when this object wakes.
 */
using UnityEngine;
using SA.Common.Pattern;

public class SetImmersiveMode : MonoBehaviour {
	void Awake () {
		Singleton<ImmersiveMode>.Instance.EnableImmersiveMode();
	}
}
