/*
 * Shows another player in a multiplayer run as a pooled object that mirrors remote state.
 * SetDetail binds it to a participant card and an optional distance display, spawns a character
 * model and a pooled name label on the HUD; SetData then applies each update, marking death,
 * updating the shown distance and tweening one hop along the ground. OnSpawned fetches the pool
 * and HUD root that SetDetail needs, so it must run before SetDetail, and OnDespawned returns the
 * model and label and frees the display slot so the object can be reused.
 */
using UnityEngine;
using PathologicalGames;
using SA.Common.Pattern;

public class OtherPlayerController : MonoBehaviour {
	SpawnPool sPool;
	Transform spawnedCharacter;
	Transform sPoolTrans;

	public Transform ownTrans;
	public TweenPosition moveXZTween;
	public TweenPosition moveYTween;

	GroundTileManager gtManager;
	bool isAlive;
	public string partisipantId;
	string pName;
	PartispiantInfoWindow pInfo;
	SetCharacterAnimation cAnim;
	Transform hudrootTrans;
	public Transform followLblPref;
	OtherPlayerFollowLbl followLbl;

	PartisipantDistanceDisplay pdDisplay;
	/// <summary>
	/// Slot in the distance display; it holds this value whenever no slot is claimed.
	/// </summary>
	int pDisplayIndex=9999;

	void Awake(){
		gtManager = Singleton<GroundTileManager>.Instance;
	}

	void Start() {
		moveXZTween.worldSpace = true;

		if(!sPool){
			sPool = PoolManager.Pools[MyPoolList.Default.ToString()];
			sPoolTrans = sPool.transform;
		}
	}

	void OnDespawned(){
		Singleton<PlayerShopManager>.Instance.DespawnPlayerItem(spawnedCharacter);
		spawnedCharacter = null;

		// A reused object starts alive and facing the same way as a Right hop.
		isAlive = true;
		ownTrans.rotation = Quaternion.Euler(0, 90, 0);

		partisipantId = null;
		if (followLbl) {
			sPool.Despawn(followLbl.transform, sPoolTrans);
			followLbl = null;
		}

		if (pdDisplay) {
			pdDisplay.DeActiveLbl(pDisplayIndex);
			pdDisplay = null;
			pDisplayIndex = 9999;
		}
	}

	void OnSpawned(){
		if(!sPool){
			sPool = PoolManager.Pools[MyPoolList.Default.ToString()];
			sPoolTrans = sPool.transform;
		}

		if (!hudrootTrans) {
			hudrootTrans = HUDRoot.go.transform;
		}
	}

	public void SetDetail(PartispiantInfoWindow pInfo,PartisipantDistanceDisplay pdDisplay){
		this.pInfo = pInfo;
		partisipantId = pInfo.GetData().partisipantId;
		pName = pInfo.GetData().myName;
		if (!followLbl) {
			// The label is reused across calls, so binding again only renames it instead of
			// spawning a second one.
			followLbl = sPool.Spawn(followLblPref, Vector3.zero, Quaternion.identity, hudrootTrans).GetComponent<OtherPlayerFollowLbl>();
		}
		followLbl.SetName(ownTrans, pName);
		followLbl.SetDistance(pInfo.distance);

		// Any earlier model is returned to the shop manager before a new one is fetched, so
		// rebinding never leaves a stray model behind.
		if (spawnedCharacter) {
			Singleton<PlayerShopManager>.Instance.DespawnPlayerItem(spawnedCharacter);
		}
		spawnedCharacter = Singleton<PlayerShopManager>.Instance.GetCharacterItem(pInfo.characterIndex,false);
		spawnedCharacter.parent = moveYTween.transform;
		spawnedCharacter.localScale = Vector3.one;
		spawnedCharacter.localPosition = Vector3.one;
		spawnedCharacter.localRotation = Quaternion.Euler(0, 0, 0);

		cAnim = spawnedCharacter.GetComponent<SetCharacterAnimation>();
		cAnim.SetAnimation(SetCharacterAnimation.AnimationType.Idle);

		// The distance display is optional; without it pDisplayIndex keeps its reset value and no
		// slot is claimed.
		if (pdDisplay) {
			this.pdDisplay = pdDisplay;
			pDisplayIndex = pdDisplay.GetEmptyIndex();
			pdDisplay.SetNameLbl(pDisplayIndex,pName);
			pdDisplay.SetDistance(pDisplayIndex,pInfo.distance);
		}
	}

	/// <summary>
	/// Acts only on a change of state, so the death effect spawns once per death and not on every
	/// update that repeats it.
	/// </summary>
	void SetDeath(bool isAlive){
		if (this.isAlive == isAlive) {
			return;
		}
		this.isAlive = isAlive;

		if (cAnim) {
			if (isAlive) {
				cAnim.SetAnimation(SetCharacterAnimation.AnimationType.Idle);
			} else {
				cAnim.SetDeath();
			}
		}

		if (pdDisplay) {
			pdDisplay.SetDeathMark(pDisplayIndex,!isAlive);
		}
	}

	public void SetData(MultiGameData mData){
		// Death is applied before the early return below, so the last update for a dead player
		// still reaches the animation and the display.
		SetDeath(mData.isAlive);
		if(pInfo){
			pInfo.distance = mData.distance;
			pInfo.isAlive = mData.isAlive;

			if (pdDisplay) {
				pdDisplay.SetDistance(pDisplayIndex,mData.distance);
			}
			followLbl.SetDistance(mData.distance);
		}

		// A dead player stays where it fell and ignores later positions.
		if (!isAlive) {
			return;
		}

		ownTrans.position = mData.position;

		Vector3 des = Vector3.zero;
		// A hop covers one tile, Left along +z and Right along +x; at (2,0,5) with tileWidth 1,
		// Right gives the target (3,0,5).
		switch(mData.jumpDir){
		case MyCharacterDirection.Left:
			ownTrans.rotation = Quaternion.Euler(0, 0, 0);
			des = ownTrans.position + new Vector3(0,0,gtManager.tileWidth);
			break;
		case MyCharacterDirection.Right:
			ownTrans.rotation = Quaternion.Euler(0, 90, 0);
			des = ownTrans.position + new Vector3(gtManager.tileWidth,0,0);
			break;
		case MyCharacterDirection.Up:
		case MyCharacterDirection.Down:
			// Up and Down snap to the reported position without any tween.
			return;
		}

		moveXZTween.from = ownTrans.position;
		moveXZTween.to = des;

		// Both tweens restart from the beginning, so the horizontal move and the vertical bob play
		// together on every hop.
		moveXZTween.ResetToBeginning();
		moveXZTween.PlayForward();

		moveYTween.ResetToBeginning();
		moveYTween.PlayForward();
	}
}
