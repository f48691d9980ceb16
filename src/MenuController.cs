using UnityEngine;
using System.Collections;

using SA.Common.Pattern;
using SA.Android.GP;


/// <summary>
/// Main Game Controller
/// </summary>
public class MenuController : Singleton< MenuController>
{
    /// <summary>
    /// Shown only while the root menu is current and hidden while a mini-game is loaded; every
    /// entry must be assigned, since null entries throw in the loop.
    /// </summary>
    [SerializeField]
        GameObject[] menuUseGo;
        [HideInInspector]
        public GameObject miniGameRoot;
        AdsMobManager adsmobManager;
        
        private BackKeyManager backkeyManager;
        private SaveConfig sConfig;
        private MyLoadingScreen lScreen;
        // 게임을 한곳에서 조작하기 위한 곳

        [HideInInspector]
        public GameMode curMiniGame;   // 현재 실행되어 있는 미니게임. 

        /// <summary>
        /// Awake this instance.
        /// </summary>
        void Awake()
        {
                sConfig = Singleton<SaveConfig>.Instance;
                backkeyManager = Singleton<BackKeyManager>.Instance;

                adsmobManager = Singleton<AdsMobManager>.Instance;
                lScreen = Singleton<MyLoadingScreen>.Instance;
                curMiniGame = GameMode.SingleMode;       // 메뉴여부 확인 
        }

        // Use this for initialization
        void Start()
        {
		// Pausing is blocked from start-up; ResultWindowManager reads and toggles this same flag.
		SA.Common.Pattern.Singleton < MyPauseController >.Instance.SetPauseBlock (true);
    }

        /// <summary>
        /// Raises the loading screen event.
        /// </summary>
        /// <param name="isFadeIn">If set to <c>true</c> is fade in.</param>
        void OnLoadingScreen(bool isFadeIn)
        {

                // Runs through MyLoadingScreen.OnScreenTweenFinish. True is taken as the end of
                // fade-in, when the screen is covered, and false as the end of fade-out.
                if (isFadeIn == true)
                {
                        // object set active
                        bool isMenu = (curMiniGame == GameMode.RootMenu);	        // menu scene

                        // A mini-game scene is loaded first and the screen fades out only
                        // afterwards. The menu needs no load, so it fades out at once.
                        if (isMenu == false)
                        {
                                StartCoroutine(ILoadLevelScreen());
                        } else
                        {
                                lScreen.FadeOut();

                                // destory minisgame and setactive menu scene
                                if (miniGameRoot)
                                {
                                        // The previous mini-game is removed in this frame, before
                                        // the menu objects are switched back on below.
                                        DestroyImmediate(miniGameRoot);
                                }
                                
                        }

                        for (int i = 0; i < menuUseGo.Length; i++)
                        {
                                menuUseGo[i].SetActive(isMenu);
                        }

                } else
                {

                        Singleton< MySoundManager>.Instance.SetFadeBackgroundVolume(1, 1);
                        // The subscription lasts for one fade-in/fade-out pair; LoadLevelScene
                        // adds it again for the next transition.
                        MyLoadingScreen.OnScreenTweenFinish -= OnLoadingScreen;

                        if (curMiniGame == GameMode.RootMenu)
                        {
                                Singleton<SocialGroupManager>.Instance.PlusButtonActive(false);  
                        }

                }
        }

        /// <summary>
        /// Loaded the level scene
        /// </summary>
        IEnumerator ILoadLevelScreen()
        {
                // The scene name is the enum name, e.g. GameMode.SingleMode loads the scene
                // "SingleMode".
                yield return Application.LoadLevelAdditiveAsync(curMiniGame.ToString());

                // The fade-out starts only once the additive load has finished, so the load stays
                // hidden behind the screen.
                lScreen.FadeOut();
        }

        public void LoadLevelScene(GameMode mGame)
        {
                
                // Must be set before FadeIn, because OnLoadingScreen reads it to decide between
                // loading and returning to the menu.
                curMiniGame = mGame;

                lScreen.FadeIn();
                
                if (mGame == GameMode.RootMenu)
                {
                        // eanble
                        Singleton<SocialGroupManager>.Instance.PlusButtonActive(true);  
                        adsmobManager.ShowBarBanner();       // show banner 
                        
                        // background sound 
                        Singleton<MySoundManager>.Instance.BackgroundSound(BSoundType.Background);
                        Singleton<MySoundManager>.Instance.SetFadeBackgroundVolume(1, 1);
                } else
                {

                        // sounds
                        Singleton<MySoundManager>.Instance.SoundEffect(SEffectType.Click_1);         // sound effect 
                        // Music is dimmed to 0.2 during the load and raised back to 1 when the
                        // fade-out finishes.
                        Singleton<MySoundManager>.Instance.SetFadeBackgroundVolume(0.2f, 5);
                } 
                // One subscription at most, removed at the end of fade-out; a second call before then
                // replaces it, so the handler runs once per tween.
                MyLoadingScreen.OnScreenTweenFinish -= OnLoadingScreen;
                MyLoadingScreen.OnScreenTweenFinish += OnLoadingScreen;

        }

        public void ReloadLevelScene()
        {
                LoadLevelScene(curMiniGame);
        }

        // check google play game service connection
        public void CheckGooglePlayConnection()
        {
                if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
                {
                }
        }
        
}
