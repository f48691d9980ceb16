/*
 * Drives one participant card in the multiplayer lobby or results: name, avatar, ready mark, win
 * points, rank badge and a spawned character model. Most properties read and write through the
 * PartisipantsData held in pData and refresh their UI element at the same time, so pData must
 * exist before those setters run. SetPartisipantsData fills the card from data, SetPartisipantId
 * looks the player up in the current Google Play room, and SetMyData fills it for the local
 * player. OnDespawned resets everything for pool reuse.
 */
using UnityEngine;
using SA.Common.Pattern;

public class PartispiantInfoWindow : MonoBehaviour {
	[SerializeField]
	string rankinSpritePrefix = "rankingNum";

	public UITexture avatar;
	Texture myAvataTexture;
	public Texture defaultTexture;

	public UILabel nameLabel;
	public UILabel statusLabel;

	Transform spawnedCharacter;
	public Transform characterSpanwPos;

	public GameObject readyCheckMark;

	PartisipantsData pData;

	public UITweener rankingTween;

	int _ranking;
	public UISprite rankingSprite;
	public int distance;
	public bool isAlive;

	SetCharacterAnimation cAnim;

	public int ranking{
		get{
			return _ranking;
		}
		set{
			_ranking = value;

			// Rank 0 means unranked and hides the badge; any other value picks a sprite by name,
			// so rank 2 shows "rankingNum2".
			if(value==0){
				rankingTween.gameObject.SetActive(false);
				return;
			}
			rankingTween.gameObject.SetActive(true);
			rankingSprite.spriteName = rankinSpritePrefix + value;

			// Only first place claps, and only once a character model exists.
			if (cAnim && _ranking == 1) {
				cAnim.SetAnimation(SetCharacterAnimation.AnimationType.Applause);
			}
		}
	}

	public string partisipantId{
		get;
		private set;
	}
	public string myName{
		get{
			return pData.myName;
		}
		set{
			pData.myName = value;
			nameLabel.text = value;
		}
	}
	public string playerId{
		get{
			return pData.playerId;
		}
		set{
			pData.playerId = value;
		}
	}
	public int characterIndex{
		get{
			return pData.characterIndex;
		}
		set{
			pData.characterIndex = value;
		}
	}
	public bool isImReady{
		get{
			return pData.isImReady;
		}
		set{
			pData.isImReady = value;
			readyCheckMark.SetActive(value);
		}
	}
	public int winPoint{
		get{
			return pData.winPoint;
		}
		set{
			pData.winPoint = value;
		}
	}
	public UITweener windPointTween;
	public UILabel winPintLbl;

	public Transform ownTrans;

	void Awake(){
		ownTrans = transform;
	}

	void OnSpawned(){
		isAlive = true;
	}

	void OnDespawned(){
		myAvataTexture = null;

		readyCheckMark.SetActive(false);

		// These setters write through pData, so they run before pData is cleared below.
		partisipantId = string.Empty;
		myName = string.Empty;
		isImReady = false;
		winPoint = 0;
		characterIndex = 0;

		pData = null;
		partisipantId = null;
		ranking = 0;
		windPointTween.gameObject.SetActive(false);

		// The model goes back to the shop manager rather than staying under this card.
		if (spawnedCharacter) {
			Singleton<PlayerShopManager>.Instance.DespawnPlayerItem(spawnedCharacter);
		}
		spawnedCharacter = null;

		cAnim = null;
	}

	public void AddWindPoint(int addP){
		windPointTween.gameObject.SetActive(true);
		winPintLbl.text = "+" + addP;

		// The total goes through the winPoint setter into pData; with 3 points and addP 2 the
		// popup reads "+2" and the status shows 5.
		winPoint+= addP;
		statusLabel.text = pData.winPoint.ToString();
	}

	public PartisipantsData GetData(){
		return pData;
	}

	public void SetAvatarTexture(Texture aTex){
		myAvataTexture = aTex;
		avatar.mainTexture = myAvataTexture;
	}

	public void SetNullpartisipantId(){
		partisipantId = null;
	}

	public void SetPartisipantId(string partisipantId){
		// An empty id is ignored, leaving the card as it was.
		if (string.IsNullOrEmpty (partisipantId)) {
			return;
		}

		if(pData==null){
			pData = new PartisipantsData();
		}

		// The id is stored both on the card and in pData, and the room lookup uses it.
		this.partisipantId = pData.partisipantId = partisipantId;
		GP_Participant gp = Singleton<GooglePlayRTM>.Instance.currentRoom.GetParticipantById (pData.partisipantId);

		// A participant not found in the room keeps its name and avatar and only has its rank
		// reset.
		if (gp != null) {
			// if it's google player 
			GooglePlayerTemplate gp_pt = Singleton<GooglePlayManager>.Instance.GetPlayerById (gp.playerId);
			if(gp_pt != null){
				myName = gp_pt.name;
			}else{
				// The name comes from the known player template first, then the room's display
				// name, then the raw participant id.
				myName = string.IsNullOrEmpty(gp.DisplayName)?partisipantId:gp.DisplayName;
			}

			// A card with its own avatar keeps it.
			if(myAvataTexture==null && gp_pt!=null && gp_pt.hasIconImage){
				avatar.mainTexture = gp_pt.icon;	
			}else if(myAvataTexture==null){
				avatar.mainTexture = defaultTexture;
			}

		} 
		ranking = 0;
	}

	public void SetPartisipantsData(PartisipantsData pData){
		if(pData==null){
			return;
		}
		// The card adopts the given object itself, so later setter calls change the caller's data
		// too.
		this.pData = pData;

		SetPartisipantId(pData.partisipantId);
		isImReady = pData.isImReady;

		winPoint = pData.winPoint;
		statusLabel.text = pData.winPoint.ToString();
		ranking = 0;

		SetMyCharacterIndex(pData.characterIndex);
	}

	public void SetMyData(GooglePlayerTemplate gpT,int winPoint){
		if (gpT == null) {
			return;
		}

		if(pData==null){
			pData = new PartisipantsData();
		}

		// A pData created here is empty, so these setters have somewhere to write before the
		// fields are filled.
		myName = gpT.name;
		playerId = gpT.playerId;
		if(gpT.hasIconImage){
			myAvataTexture = gpT.icon;
			avatar.mainTexture = myAvataTexture;
		}else{
			avatar.mainTexture = defaultTexture;
		}

		ranking = 0;

		pData.winPoint = winPoint;
		statusLabel.text = pData.winPoint.ToString();
	}

	/// <summary>
	/// Swaps the shown model for the character at index, turned 180 degrees about y under the spawn
	/// point, and records the index in pData.
	/// </summary>
	public void SetMyCharacterIndex(int index){
		if (spawnedCharacter) {
			Singleton<PlayerShopManager>.Instance.DespawnPlayerItem(spawnedCharacter);
		}
		spawnedCharacter = Singleton<PlayerShopManager>.Instance.GetCharacterItem(index,false);
		spawnedCharacter.parent = characterSpanwPos;
		spawnedCharacter.localScale = Vector3.one;
		spawnedCharacter.localPosition = Vector3.one;
		spawnedCharacter.Rotate(0,180,0);

		cAnim = spawnedCharacter.GetComponent<SetCharacterAnimation>();
		cAnim.SetAnimation(SetCharacterAnimation.AnimationType.Idle);

		characterIndex = index;
	}
}
