/*
 * Loads the scene named by loadLevelName after levelLoadDelayTime seconds, or at once when the
 * skip button is pressed; isLoaded makes sure only one load is issued.
 */
using UnityEngine;
using System.Collections;

public class AutoLevelLoader : MonoBehaviour {
	public string loadLevelName = "RootMenu";
	public float levelLoadDelayTime;
	bool isLoaded;

	void Start () {
		StartCoroutine(CheckDelayTime());
	}

	IEnumerator CheckDelayTime(){
		yield return new WaitForSeconds(levelLoadDelayTime);
		isLoaded = true;
		Application.LoadLevel(loadLevelName);
	}

	/// <summary>
	/// Stopping the coroutine first keeps the timed load from firing a second time after the skip.
	/// </summary>
	public void SkipBtn(){
		if (isLoaded) {
			return;
		}
		isLoaded = true;
		StopAllCoroutines();
		Application.LoadLevel(loadLevelName);
	}
}
