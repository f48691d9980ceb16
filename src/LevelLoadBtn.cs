/*
 * Button that asks the shared MenuController to load the scene for the game mode set in loadGame
 * when it is clicked.
 */
using UnityEngine;
using SA.Common.Pattern;

public class LevelLoadBtn : MonoBehaviour {
	public GameMode loadGame;
	MenuController mController;

	void Start () {
		mController = Singleton<MenuController>.Instance;
	}

	void OnClick(){
		mController.LoadLevelScene(loadGame);
	}

}
