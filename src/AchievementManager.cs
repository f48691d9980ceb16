/*
 * Unlocks Google Play achievements from a serialized table of type, threshold and id entries, and
 * opens the achievements screen. When the player is not connected, it does nothing or starts a
 * sign-in instead.
 */
using UnityEngine;
using SA.Google.Games;
using SA.Common.Pattern;

[System.Serializable]
public class AchievementManager : Singleton<AchievementManager> 
 {
	[System.Serializable]
	public class ArchievementData
	{
		public ArchievementType aType;
		public int targetNum;
		public string achievemtId;
	}

	public enum ArchievementType
	{
		Type01,
		Type02
	}
	public ArchievementData[] aArchievementData;

	public void CheckAcheive(ArchievementType aType, int targetNum)
	{
		if(GooglePlayConnection.State != GPConnectionState.STATE_CONNECTED)
			return;

		for(int a = 0; a < aArchievementData.Length; a++)
		{
			// Each entry of the given type whose threshold is at or below the reported value is
			// unlocked. For example, entries at 10 and 50 with a value of 30 unlock only the
			// first. Entries already met are sent again on every call.
			if(aArchievementData[a].aType == aType && aArchievementData[a].targetNum <= targetNum)
				Singleton<GooglePlayManager>.Instance.UnlockAchievementById(aArchievementData[a].achievemtId);
		}
	}
	
	public void ShowAchievementUI()
	{
		if(GooglePlayConnection.State != GPConnectionState.STATE_CONNECTED)
		{
			// This only starts the connection and does not show the screen afterwards, so the
			// caller must call again once connected.
			Singleton<GooglePlayConnection>.Instance.Connect();
			return;
		}
		Singleton<GooglePlayManager>.Instance.ShowAchievementsUI();
	}
}
