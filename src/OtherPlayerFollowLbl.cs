/*
 * HUD label that tracks a world object and shows a player's name and distance, projecting the
 * target from the game camera onto the UI camera.
 */
using UnityEngine;
using PathologicalGames;
using SA.Common.Pattern;

public class OtherPlayerFollowLbl : MonoBehaviour {
	public UILabel nameLbl;
	public UILabel distanceLbl;
	public WorldTo2DCameraConstraint camConstrain;

	/// <summary>
	/// Both cameras are wired when the label is created, so SetName only has to supply the target.
	/// </summary>
	void Awake(){
		camConstrain.orthoCamera = Singleton<UIManager>.Instance.uiCam;
		camConstrain.targetCamera = Singleton<UIManager>.Instance.gamCam;
	}

	public void SetName(Transform target,string name){
		camConstrain.target = target;
		nameLbl.text = name;
	}

	public void SetDistance(int distance){
		distanceLbl.text = distance.ToString();
	}
}
