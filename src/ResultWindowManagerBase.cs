/*
 * Base for result windows: each button records which action was chosen and closes the window, and
 * once the close tween ends the action is broadcast through the static OnBtnAction. Buttons do
 * nothing while the back key manager blocks back steps, and restarting first charges the
 * resurrection cost in coins.
 */
using UnityEngine;
using System;
using SA.Common.Pattern;

public class ResultWindowManagerBase : WindowTweenManager {
	/// <summary>
	/// Starts with an empty delegate so it can be invoked with no subscribers.
	/// </summary>
	public static Action<BtnAction> OnBtnAction = delegate{};

	public enum BtnAction{
		GoToMenu,ReStart,Next
	}

	protected BtnAction curBtnAction;

	protected override void Start(){
		base.Start();
	}

	protected override void OnCloseTweenFinish(){
		OnBtnAction(curBtnAction);
	}

	protected override void OnOpenTweenFinish(){
		// The back key closes the window, which means going to the menu until a button says otherwise.
		curBtnAction = BtnAction.GoToMenu;
	}

	public void GoToMenuBtn(){
		if (Singleton<BackKeyManager>.Instance.isBlockBackStep) {
			return;
		}

		curBtnAction = BtnAction.GoToMenu;
		CloseWindow();
	}

	public void ReStartBtn(){
		if (Singleton<BackKeyManager>.Instance.isBlockBackStep) {
			return;
		}

		// With too few coins a toast is shown and the window stays open; with 10 coins and a cost
		// of 3, 7 remain after the restart.
		if (Singleton<GameDataManager>.Instance.coin < UIManager.ResurrectionCost) {
			Singleton<ToastManager>.Instance.ToastMessage(Localization.Get("Chargecoins"));
			return;
		}

		Singleton<GameDataManager>.Instance.coin-=UIManager.ResurrectionCost;

		curBtnAction = BtnAction.ReStart;
		CloseWindow();
	}

	public void NextBtn(){
		if (Singleton<BackKeyManager>.Instance.isBlockBackStep) {
			return;
		}

		curBtnAction = BtnAction.Next;
		CloseWindow();
	}
}
