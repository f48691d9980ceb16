/*
 * Switches the camera between a menu orbit and the game view using three tweens. SetMenuMode
 * reverses the position tween and rotates from the current angles to the orbit's start. When the
 * position tween finishes in menu mode, the orbit tween restarts. SetGameMode plays the position
 * tween forward, disables the orbit and rotates back to zero.
 */
using UnityEngine;
using AdvancedInspector;

[AdvancedInspector]
public class MyCameraTweenSet : MonoBehaviour
{	
	[Inspect] public TweenPosition positionTween;
	[Inspect] public TweenRotation aroundRotateTween;
	[Inspect] public TweenRotation initalSetRotateTween;

	Transform ownTrans;
	bool isMenuMode;

	// Use this for initialization
	void Start ()
	{
		ownTrans = transform;
		// Start must run before either Set method, since both read ownTrans.
		positionTween.AddOnFinished (OnFinishPositionTween);
	}

	public void SetMenuMode ()
	{
		isMenuMode = true;
		positionTween.PlayReverse ();

		initalSetRotateTween.from = ownTrans.localEulerAngles;
		initalSetRotateTween.to = aroundRotateTween.from;
		initalSetRotateTween.ResetToBeginning ();
		initalSetRotateTween.PlayForward ();
	}

	public void OnFinishPositionTween ()
	{
		if (isMenuMode) {
			aroundRotateTween.ResetToBeginning ();
			aroundRotateTween.PlayForward ();
		}
	}

	public void SetGameMode ()
	{
		isMenuMode = false;

		positionTween.PlayForward ();
		aroundRotateTween.enabled = false;

		initalSetRotateTween.from = ownTrans.localEulerAngles;
		initalSetRotateTween.to = Vector3.zero;
		initalSetRotateTween.ResetToBeginning ();
		initalSetRotateTween.PlayForward ();
	}
}
