/*
 * Keeps a single result window reachable through Instance and reuses the base window tweens.
 * ActiveWindow lays out the buttons, shows the score, blocks pausing and opens the window. When
 * the close tween ends, the pause block is lifted again only if this window added it.
 */
using UnityEngine;

using SA.Common.Pattern;

// result windowmanager 

public class ResultWindowManager : ResultWindowManagerBase 
{

	private static ResultWindowManager _Instance = null;

	private static bool applicationIsQuitting = false;



	public Transform gotoMenuBtn;
	public Transform ReloadBtn;
	public Transform nextLevelBtn;
	
	Vector3 initalPosgotoMenuBtn;
	Vector3 initalPosReloadBtn;
	Vector3 initalPosnextLevelBtn;
	AdsMobManager adsManager;
	
	public UILabel resultLbl;		// 포인트 결과 
	bool isBlockedPauseBtn = false;


	// this class singleton 
	public static ResultWindowManager Instance
	{

		get
		{

			{
				// After teardown has begun, this returns null so no new object is created while
				// the app is quitting.
				if(applicationIsQuitting)
				{
					return null;
				} 
			}
			
			if(_Instance == null)
			{
				if(_Instance == null) 
				{
					// If nothing has set the instance yet, a new GameObject carrying this
					// component is made, and its Awake also stores itself.
					_Instance = new GameObject().AddComponent<ResultWindowManager>();
					_Instance.gameObject.name = _Instance.GetType().Name;
				}
				
			}
			
			return _Instance;
		}
	}
	
	public static bool HasInstance
	{
		get
		{
			return !IsDestroyed;
		}
		
	}
	
	public static bool IsDestroyed
	{
		get
		{
			if (_Instance == null)
			{
				return true;
			}
			return false;
		}
	}
	
	void OnDestroy()
	{
		_Instance = null;
		// Destroying the instance sets the quitting flag too, so after that Instance returns null
		// until the static fields reset.
		applicationIsQuitting = true;
	}
	
	protected virtual void OnApplicationQuit()
	{
		_Instance = null;
		applicationIsQuitting = true;
	}
	
	void Awake()
	{
		_Instance = this;
	}

	// Use this for initialization
	void Start () 
	{
		
		adsManager = Singleton<AdsMobManager>.Instance;
		// Saves the starting layout so ActiveWindow can move the buttons back each time the window
		// opens.
		initalPosgotoMenuBtn = gotoMenuBtn.localPosition;
		initalPosReloadBtn = ReloadBtn.localPosition;
		initalPosnextLevelBtn = nextLevelBtn.localPosition;

                windowRoot.SetActive(false);

	}
	


	// active window
	public void ActiveWindow(int result, bool isActiveNextLevelBtn)
	{
		if (isActiveNextLevelBtn == true)
		{
			nextLevelBtn.gameObject.SetActive(true);
			nextLevelBtn.localPosition = initalPosnextLevelBtn;
			ReloadBtn.localPosition = initalPosReloadBtn;
		}else
		{
			nextLevelBtn.gameObject.SetActive(false);
			// With no next button, the reload button moves into the next button's place.
			ReloadBtn.localPosition = initalPosnextLevelBtn;
		}

		resultLbl.text = result.ToString();
		
		// pause game play 
		isBlockedPauseBtn = Singleton<MyPauseController>.Instance.isblocked;

		// The earlier state is kept so that OnCloseTweenFinish lifts only a block this window set.
		if (isBlockedPauseBtn == false)
		{
			Singleton<MyPauseController>.Instance.SetPauseBlock(true);
		}
		
		OpenWindow();

		Singleton<GameRatePopUpManager>.Instance.CheckNActive();
	}
	
	protected override void OnOpenTweenFinish ()
	{
		base.OnOpenTweenFinish ();
                
	}

	protected override void OnCloseTweenFinish ()
	{
		// continue pause game play
		if (isBlockedPauseBtn == false)
		{
			Singleton<MyPauseController>.Instance.SetPauseBlock(false);
		}

		base.OnCloseTweenFinish ();

		switch (curBtnAction)
		{
		case ResultWindowManagerBase.BtnAction.GoToMenu:
			break;
		case ResultWindowManagerBase.BtnAction.ReStart:
			break;
		case ResultWindowManagerBase.BtnAction.Next:
			break;
		default:
			break;
		}
	}
}
