/*
 * Sends a flying diamond or hint item toward its target and runs the caller's callback when that
 * flight ends. Each Fire method refuses and returns false while its item is still busy; otherwise
 * it stores the callback and starts the item. The item reports back through
 * FlyResourceItemTweenFinish, which picks the stored callback by the item's resource type and
 * plays the coin sound.
 */
using System;
using UnityEngine;
using SA.Common.Pattern;

public class FlyResourceItemManager : Singleton<FlyResourceItemManager> {
	public FlyResourceItem diamondFlyItem;
	public FlyResourceItem hintFlyItem;

	public Transform diamondPos;
	public Transform hintPos;

	Action FlyCoonResurceComplet = delegate{};
	Action FlyHintResourceComplet = delegate{};

	public bool FireCoinResourceItem(Transform requestTrans,bool isAdd,int resourceAmount,Action callback){
		if (!diamondFlyItem.isReady) {
			return false;
		}

		// Clearing the delegate before adding means only the latest request's callback runs; a
		// null callback leaves the delegate null, hence the null checks on finish.
		FlyCoonResurceComplet = null;
		FlyCoonResurceComplet+= callback;

		diamondFlyItem.SetItem(isAdd,requestTrans,resourceAmount);
		return true;
	}

	public bool FireHintResourceItem(Transform requestTrans,bool isAdd,int resourceAmount,Action callback){
		if (!hintFlyItem.isReady) {
			return false;
		}

		FlyHintResourceComplet = null;
		FlyHintResourceComplet+= callback;

		hintFlyItem.SetItem(isAdd,requestTrans,resourceAmount);
		return true;
	}

	public void FlyResourceItemTweenFinish(FlyResourceItem fItem){
		switch (fItem.rType) {
		case UnblockCandyResourceType.Diamond:
			if(FlyCoonResurceComplet!=null){
				FlyCoonResurceComplet();
			}
			break;
		case UnblockCandyResourceType.Hint:
			if(FlyHintResourceComplet!=null){
				FlyHintResourceComplet();
			}
			break;
		}
		// The coin sound plays for every finished flight, whether diamond or hint, and even with
		// no callback stored.
		Singleton<MySoundManager>.Instance.SoundEffect(SEffectType.Coin);
	}
}
