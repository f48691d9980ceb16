/*
 * Runs the flow between the single-player menu, a single run and multiplayer: UI tweens, distance
 * and score labels, coins picked up in a run, the continue window after a death and the return to
 * the menu. A single run goes from StartSinglePlayBtn through OnMultiTweenFinish and PreparePlay
 * to Play. A race reaches Play through MultiStartSequenceFinish. GameOver shows the result window
 * with a 7-second timer until a continue has been used. GoToMenu starts the loading screen, whose
 * finish resets the course and then reopens a menu.
 */
using UnityEngine;
using PathologicalGames;
using SA.Common.Pattern;

public class UIManager : Singleton<UIManager> {
    public enum GameStatus
    { 
        SingleMenu,
        SingleGame,
        MultiMode
    }

    /// <summary>
    /// SetMultiMenu switches on this value.
    /// </summary>
    public GameStatus curStatus;

    public Camera uiCam;
    public Camera gamCam;

    public MultigameManager mgManager;
    public MyUISpriteAnimation myUiSpriteAnimation;

    bool _isSingleMode;
    public bool isSingleMode
    {
        get { return _isSingleMode; }
        set
        {
            // Every assignment, even of the same value, is passed to score ranking and to the
            // ground tiles.
            _isSingleMode = value;
            Singleton<ScoreRankingManager>.Instance.SetMode( _isSingleMode ? GameMode.SingleMode : GameMode.MultiMode );
            gtManager.SetIsSingleMode( _isSingleMode );
        }        
    }

    

    public MyCameraTweenSet camTweenSet;

    GroundTileManager gtManager;
    PlayerShopManager pShop;

    public MyCharacterController mCtrl;

    public MultiTweenPlay mMenuUITweenPlay;
    public MultiTweenPlay mPlayUITweenPlay;
    public UITweener touchGuidTween;

    public MySpecailBar msBar;

    public GameObject characterControllTapPanel;

    bool isFirstPlay;
    bool isPlay;

    public UITweener playDistanceLblTween;
    
    public UILabel menuDistanceLbl;
    public UILabel playDistanceLbl;
    public UILabel highDistanceLbl;
    public UILabel multiScoreLbl;
    public UILabel coinLbl;

    public MyTimeBar continueMenuTimeBar;
    /// <summary>
    /// Set once the player has continued a run; the next GameOver then skips the result window.
    /// </summary>
    bool isUseContinueItem;

    // resurrection window cost.
    public static int ResurrectionCost = 100;

    /// <summary>
    /// Holds coins picked up in the run but not yet added to GameDataManager. GameOver and GoToMenu
    /// bank them and reset this to 0.
    /// </summary>
    int collectCoin;
    public int reachGoalBonusScore = 50;

    /// <summary>
    /// Holds the single-mode high score, loaded in Start and raised in OnLoadingScreenFinish. It is
    /// shown after the slash in the play label.
    /// </summary>
    int highDistacne;
    public int _curdistance;
    /// <summary>
    /// Every change replays the label tween and shows distance over high score. For example, 12
    /// with a high of 40 reads 12 / 40.
    /// </summary>
    public int curdistance
    {
        get { return _curdistance; }
        private set
        {
            _curdistance = value;
            playDistanceLblTween.ResetToBeginning();
            playDistanceLblTween.PlayForward();
            playDistanceLbl.text = string.Format("{0} / {1}", _curdistance, highDistacne);    
        }
    }

	// Use this for initialization
	void Start () 
    {
        gtManager = Singleton<GroundTileManager>.Instance;
        pShop = Singleton<PlayerShopManager>.Instance;

        mMenuUITweenPlay.OnTweenFinish += OnMultiTweenFinish;

        isFirstPlay = true;
        msBar.OnPlayerDie += OnWaveTouchPlayer;
        msBar.OnReachGoal += OnReachGoalPos;

        // Sets the continue window timer to 7 seconds, counting down. When it ends,
        // OnContineuMenuTimeOut runs.
        continueMenuTimeBar.SetInital(true, 7.0f, MyTimeBar.BarDirection.Down);
        continueMenuTimeBar.OnEndOfTime += OnContineuMenuTimeOut;

        MyPauseController.OnPauseBtnAction += OnPauseBtnAction;
        highDistacne = Singleton<ScoreRankingManager>.Instance.GetHighScore( GameMode.SingleMode);
    
        MyLoadingScreen.OnScreenTweenFinish += OnLoadingScreenFinish;

        highDistanceLbl.text = highDistacne.ToString();

        // Pausing stays blocked until Play.
        Inital();

        
        ResultWindowManagerBase.OnBtnAction += OnResultWindowAction;

        coinLbl.text = Singleton<GameDataManager>.Instance.coin.ToString();
        GameDataManager.OnChangeCoin += OnChangeCoin;
        Singleton<ScoreRankingManager>.Instance.OnChangeHighScore += OnChangeHighScore;
        // The argument is ignored; both labels are read back from ScoreRankingManager.
        OnChangeHighScore(0);

    }

    void OnChangeHighScore(int s)
    {
        highDistanceLbl.text = Singleton<ScoreRankingManager>.Instance.GetHighScore(GameMode.SingleMode).ToString();
        multiScoreLbl.text = Singleton<ScoreRankingManager>.Instance.GetHighScore(GameMode.MultiMode).ToString();
    }

    void OnChangeCoin( int coin )
    {
        coinLbl.text = coin.ToString();
    }

    void OnResultWindowAction( ResultWindowManagerBase.BtnAction ba)
    {
        switch (ba)
        {
            case ResultWindowManagerBase.BtnAction.GoToMenu:
                msBar.Reset();
                isPlay = false;

                if( !isSingleMode )
                {
                    mgManager.PlayerDie();
                }

                GoToMenu( isSingleMode );
                break;

            // Continues the run. isUseContinueItem makes the next death go straight to the menu.
            // The timer stops, the character is revived, obstacles and background are cleared, and
            // pausing is allowed again.
            case ResultWindowManagerBase.BtnAction.ReStart:
                Singleton<MySoundManager>.Instance.SoundEffect(SEffectType.Clear);
                isPlay = true;
                isUseContinueItem = true;
                continueMenuTimeBar.StopTime();
                continueMenuTimeBar.Reset();
                mCtrl.SetAlive();
                gtManager.RemoveAllObstacleNBackground();
                msBar.PlayerReTry();
                Singleton<MyPauseController>.Instance.SetPauseBlock(false);
                break;

            case ResultWindowManagerBase.BtnAction.Next:
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Leaves the game idle between runs: bar and timer reset, no continue used, not playing, pause
    /// blocked.
    /// </summary>
    void Inital()
    {
        msBar.Reset();
        continueMenuTimeBar.Reset();
        isUseContinueItem = false;

        isPlay = false;

        Singleton<MyPauseController>.Instance.SetPauseBlock(true);
    }

    void OnPauseBtnAction(PauseMenuAction ba)
    {
        switch (ba)
        {
            case PauseMenuAction.Pause:
                break;
            case PauseMenuAction.Resum:
                break;
            case PauseMenuAction.GoToMenu:
                // Matches the result window's menu button, and also sends the character back to
                // the menu.
                mCtrl.GoToMenu();
                if (!isSingleMode)
                {
                    mgManager.PlayerDie();
                }
                msBar.Reset();

                isPlay = false;

                GoToMenu(isSingleMode);

                break;
            case PauseMenuAction.Restart:
                // A single run starts again on a new course, as Play from the menu starts one; a
                // race goes on.
                if (isSingleMode)
                {
                    Inital();
                    gtManager.ResetGame();
                    Play();
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Only the end of the forward menu tween in single mode leads to play; a race reaches Play
    /// through MultiStartSequenceFinish.
    /// </summary>
    void OnMultiTweenFinish( bool isForward )
    {
        if( isForward )
        {
            if( isSingleMode )
            {
                PreparePlay();
            }           
        }
    }

    /// <summary>
    /// Ignored outside a run. After the character is timed out, any pause menu is closed and
    /// pausing is blocked.
    /// </summary>
    void OnWaveTouchPlayer()
    {
        if( !isPlay )
            return;

        mCtrl.SetTimeOut();
    
        if( Singleton<MyPauseController>.Instance.isMenuPaused)
        {
            Singleton<MyPauseController>.Instance.MenuUnPause();
        }

        Singleton<MyPauseController>.Instance.SetPauseBlock(true);
    }

    void OnReachGoalPos()
    {
        // Goes through the setter so the label updates; the bonus is 50 by default.
        curdistance += reachGoalBonusScore;
    }

    /// <summary>
    /// The parameter picks which menu the loading screen finish opens. Collected coins are banked:
    /// 200 coins plus 30 picked up give 230, and collectCoin returns to 0. Tracked character
    /// materials go back to the normal shader.
    /// </summary>
    void GoToMenu( bool isSingleMenu )
    {

        Singleton<BackKeyManager>.Instance.RemoveBackStepMethod(Singleton<MyPauseController>.Instance.MenuPause);
        Singleton<MyPauseController>.Instance.SetPauseBlock(true);
        characterControllTapPanel.SetActive(false);
        Singleton<MyLoadingScreen>.Instance.StartLoadingScreen(0f);

        continueMenuTimeBar.StopTime();

        if (isSingleMenu)
        {
            isSingleMode = true;
            curStatus = GameStatus.SingleMenu;
        }
        else
        {
            isSingleMode = false;
            curStatus = GameStatus.MultiMode;
        }
            
        // add coin.
        Singleton<GameDataManager>.Instance.coin += collectCoin;
        collectCoin = 0;

        Singleton<PlayerShopManager>.Instance.SetCharacterMaterial(false);
    }

    void OnContineuMenuTimeOut( bool b )
    {
        // When the 7 seconds run out with no choice made, the result window's menu button is
        // pressed for the player.
        ResultWindowManager.Instance.GoToMenuBtn();
    }

    void OnLoadingScreenFinish( bool isFadeIn )
    {
        // On fade in, with the screen covered, the camera goes to menu mode and the course is
        // reset.
        if( isFadeIn )
        {
            camTweenSet.SetMenuMode();
            gtManager.ResetGame();
        }
        else
        {
            mPlayUITweenPlay.PlayReverse();

            if (isSingleMode)
            {
                OpenSingleModeMenu();
                menuDistanceLbl.text = _curdistance.ToString();
                // Only a distance above the stored high is saved and checked for an achievement.
                // For example, 55 against 40 makes 55 the new high.
                if (curdistance > highDistacne)
                {
                    highDistacne = curdistance;
                    Singleton<ScoreRankingManager>.Instance.SetHighScore(curdistance);
                    Singleton<AchievementManager>.Instance.CheckAcheive(AchievementManager.ArchievementType.Type01, curdistance);
                }
            }
            else
            {
                OpenMultiModeMenuBtn();
            }


            Inital();

            // add Ad.
            Singleton<AdsMobManager>.Instance.ShowBarBanner();
            Singleton<AdsMobManager>.Instance.ShowInterstitialAd();
        }
        
    }

    void PreparePlay()
    {
        Singleton<SocialGroupManager>.Instance.PlusButtonActive(false);

        // isFirstPlay is set true only in Start, so the touch guide shows for the first single run
        // only; OnClickedTouchGuid then calls Play.
        if (isFirstPlay)
        {
            // set active false in inspector.
            touchGuidTween.gameObject.SetActive(true);

            touchGuidTween.ResetToBeginning();
            touchGuidTween.PlayForward();
            isFirstPlay = false;
        }
        else
        {
            Play();
        }
    }

    /// <summary>
    /// Starts a run of either mode. Time-scale pausing is used only in single mode. The back key
    /// opens the pause menu until GoToMenu removes that step. Setting curdistance to 0 resets the
    /// label. Character materials switch to the curved world shader.
    /// </summary>
    void  Play()
    {
        Singleton<SocialGroupManager>.Instance.PlusButtonActive(false);


        Singleton<AdsMobManager>.Instance.HideBarBanner();
        Singleton<MyPauseController>.Instance.isUseTimeScale = isSingleMode;    
        Singleton<MyPauseController>.Instance.SetPauseBlock(false);

        Singleton<BackKeyManager>.Instance.isBlockBackStep = false;
        Singleton<BackKeyManager>.Instance.AddBackStepMethod(Singleton<MyPauseController>.Instance.MenuPause);

        isPlay = true;
        curdistance = 0;
        mPlayUITweenPlay.PlayForward();

        msBar.PlayProcess();

        characterControllTapPanel.SetActive(true);

        camTweenSet.SetGameMode();

        Singleton<PlayerShopManager>.Instance.SetCharacterMaterial(true);

    }
    /// <summary>
    /// Play waits for the menu tween to finish, which then goes through OnMultiTweenFinish.
    /// </summary>
    public void StartSinglePlayBtn()
    {
        isSingleMode = true;
        mMenuUITweenPlay.PlayForward();
        CloseMultiModeMenu();
        curStatus = GameStatus.SingleGame;
        Singleton<MySoundManager>.Instance.SoundEffect(SEffectType.Click_1);
    }

    void OpenSingleModeMenu()
    {
        Singleton<SocialGroupManager>.Instance.PlusButtonActive(true);

        isSingleMode = true;
        mMenuUITweenPlay.PlayReverse();
        CloseMultiModeMenu();
        curStatus = GameStatus.SingleMenu;
    }

    public void OnClickedTouchGuid()
    {
        touchGuidTween.gameObject.SetActive(false);
        Play();
        Singleton<MySoundManager>.Instance.SoundEffect(SEffectType.Click_1);
    }

    /// <summary>
    /// Counts only during a run; each step adds 1 and tells the special bar.
    /// </summary>
    public void AddDistance()
    {
        if (!isPlay)
            return;
        curdistance++;
        msBar.PlayerMove();
    }

    /// <summary>
    /// A coin is worth 1 in single mode and 2 in a race. The label shows banked plus pending: 200
    /// banked and 6 pending show 206.
    /// </summary>
    public void AddCoin()
    {
        if( isSingleMode )
        {
            collectCoin += 1;
        }
        else
        {
            collectCoin += 2;
        }
        coinLbl.text = ( Singleton<GameDataManager>.Instance.coin + collectCoin).ToString();
    }
    /// <summary>
    /// Returns when not playing, so only the first death of a run counts. Without a continue, coins
    /// are banked, the result window and the 7-second timer start, and the pause menu is closed.
    /// After a continue, a race reports the death to mgManager, and the game goes straight to the
    /// menu.
    /// </summary>
    public void GameOver()
    {
        if (!isPlay)
            return;

        if(isSingleMode)
        {
            msBar.PauseProcess();
        }

        isPlay = false;

        if( !isUseContinueItem )
        {
             // add coin.
            Singleton<GameDataManager>.Instance.coin += collectCoin;
            collectCoin = 0;
            
            ResultWindowManager.Instance.ActiveWindow(curdistance, false);

            continueMenuTimeBar.StartTime();

            if (Singleton<MyPauseController>.Instance.isMenuPaused)
            {
                Singleton<MyPauseController>.Instance.MenuUnPause();
            }             
        }
        else
        {
            if (!isSingleMode)
            {
                mgManager.PlayerDie();
                if (Singleton<MyPauseController>.Instance.isMenuPaused)
                {
                    Singleton<MyPauseController>.Instance.MenuUnPause();
                }
            }
            GoToMenu( isSingleMode );
        }

    }


    #region multiPlayer
    public GameObject multiMenuRoot;
    public UITweener multiMenuTween;
    /// <summary>
    /// OnFinishMultiModeMenu flips this at the end of each tween, so it reads true after opening
    /// and false after closing.
    /// </summary>
    bool isOpenMultiModeMenu = false;
    void OpenMultiModeMenu()
    {
        isOpenMultiModeMenu = false;
        multiMenuRoot.SetActive(true);
        multiMenuTween.PlayForward();
    }

    void CloseMultiModeMenu()
    {
        isOpenMultiModeMenu = true;
        multiMenuTween.PlayReverse();
    }

    /// <summary>
    /// Clears the back-step block, and hides the root once the menu has closed.
    /// </summary>
    public void OnFinishMultiModeMenu()
    {
        Singleton<BackKeyManager>.Instance.isBlockBackStep = false;
        isOpenMultiModeMenu = !isOpenMultiModeMenu;

        if(isOpenMultiModeMenu)
        {

        }
        else
        {
            multiMenuRoot.SetActive(false);
        }
    }
    // all of game start.
    public void MultiPlayStartSequence()
    {
        // Back steps stay blocked until MultiStartSequenceReset. With isSingleMode false, the menu
        // tween finish does not call PreparePlay, so Play waits for MultiStartSequenceFinish.
        Singleton<BackKeyManager>.Instance.isBlockBackStep = true;

        MultiStartSequenceStart();

        isSingleMode = false;
        mMenuUITweenPlay.PlayForward();

        CloseMultiModeMenu();

        curStatus = GameStatus.MultiMode;

        gtManager.ResetGame();

    }

    void MultiStartSequenceStart()
    {
        myUiSpriteAnimation.Reset();
        myUiSpriteAnimation.gameObject.SetActive(true);
    }

    public void MultiStartSequenceReset()
    {
        Singleton<BackKeyManager>.Instance.isBlockBackStep = false;
        myUiSpriteAnimation.Reset();
        myUiSpriteAnimation.gameObject.SetActive(false);
    }
    
    /// <summary>
    /// Ends the countdown animation, tells mgManager, then starts the run.
    /// </summary>
    public void MultiStartSequenceFinish()
    {
        MultiStartSequenceReset();

        mgManager.OnStartSequenceFinish();

        Play();
    }

    public void OpenMultiModeMenuBtn()
    {
        Singleton<SocialGroupManager>.Instance.PlusButtonActive(false);

        Singleton<MySoundManager>.Instance.SoundEffect(SEffectType.Click_1);
        isSingleMode = false;
        mMenuUITweenPlay.PlayForward();
        OpenMultiModeMenu();

        curStatus = GameStatus.MultiMode;

        // The back key closes this menu through CloseMultiModeMenuBtn.
        Singleton<BackKeyManager>.Instance.AddBackStepMethod(CloseMultiModeMenuBtn);
    }

    /// <summary>
    /// Returns to the single menu and leaves the room. Back steps stay blocked until
    /// OnFinishMultiModeMenu runs.
    /// </summary>
    public void CloseMultiModeMenuBtn()
    {
        Singleton<MySoundManager>.Instance.SoundEffect(SEffectType.Click_2);

        OpenSingleModeMenu();

        mgManager.ClickedLeaveRoomBtn();

        Singleton<BackKeyManager>.Instance.RemoveBackStepMethod(CloseMultiModeMenuBtn);
        Singleton<BackKeyManager>.Instance.isBlockBackStep = true;
    }

    #endregion

    /// <summary>
    /// Opens the multiplayer menu from the current screen. In the single menu, an open shop closes
    /// first. In a single run, the continue timer is reset, any pause is lifted, and
    /// GoToMenu(false) makes the loading screen finish open the multiplayer menu. In multiplayer
    /// nothing happens.
    /// </summary>
    public void SetMultiMenu()
    {
        touchGuidTween.gameObject.SetActive(false);
        switch (curStatus)
        {
            case GameStatus.SingleMenu:
                if( pShop.isShopOpen)
                {
                    pShop.CloseShop();
                }
                OpenMultiModeMenuBtn();
                break;

            case GameStatus.SingleGame:
                if (continueMenuTimeBar.isActive)
                {
                    continueMenuTimeBar.Reset();
                }
                if( Singleton<MyPauseController>.Instance.isPaused)
                {
                    Singleton<MyPauseController>.Instance.MenuUnPause();
                }
                GoToMenu(false);
                break;

            case GameStatus.MultiMode:
                break;

            default:
                break;
        }
    }
}
