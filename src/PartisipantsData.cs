/*
 * Plain container for one multiplayer participant's identity, ready flag, win points and chosen
 * character.
 */
using UnityEngine;

public class PartisipantsData {
	public string partisipantId;
	public string myName;
	public string playerId;
	public bool isImReady;

	public int winPoint;
	public int characterIndex;

	/// <summary>
	/// Copies every field across one by one, so the two objects stay separate afterwards.
	/// </summary>
	public void SetPartisipant(PartisipantsData pData){
		this.myName = pData.myName;
		this.playerId = pData.playerId;

		this.partisipantId = pData.partisipantId;
		this.isImReady = pData.isImReady;

		this.winPoint = pData.winPoint;

		this.characterIndex = pData.characterIndex;
	}
}
