/*
 * Runs an options popup that opens and closes by tween, shows the version label, rebroadcasts a
 * language change after a short delay, clears the default Google account and opens the rating
 * page. OpenWindow and CloseWindow each block the back key and start a tween, and
 * WindowTweenFinish, called when either tween ends, flips the open flag, hides the root after
 * closing and unblocks the back key. OpenWindow registers CloseWindow as the back-step handler,
 * and CloseWindow removes it.
 */
using UnityEngine;

using SA.Common.Pattern;

public class MyOptionWindowManager : MonoBehaviour
{

        ConfirmWindowManager confirmWindowManager;
        public UILabel versionLabel;
        public UILabel facebookLoginOutLbl;
        MyGameOption gOption;
        SaveConfig sConfig;
        string userId;          // facebookuserid
        string googleAcount;    // google +user id


        BackKeyManager bkManager;

        public UITweener windowTweener;
        public GameObject windowRoot;

        bool isWindowOpen;
        /// <summary>
        /// Starts as an empty delegate, so raising it with no subscribers does not throw a
        /// NullReferenceException.
        /// </summary>
        public static System.Action OnChangeLocalization = delegate() 	{ };

	public string rateUrl = "market://details?id=melvavia.game.lordofrunner";
        void Awake()
        {
                bkManager = Singleton<BackKeyManager>.Instance;
                confirmWindowManager = Singleton<ConfirmWindowManager>.Instance;
                sConfig = Singleton<SaveConfig>.Instance;
                gOption = Singleton<MyGameOption>.Instance;

        }

        // Use this for initialization
        void Start()
        {

                // A gameVersion of 1.2, for example, is shown as "ver 1.2".
                versionLabel.text = string.Format("ver {0}", Singleton<MasterGameManager>.Instance.gameVersion);
                
        }

        public void ChanageLocalization()
        {
                
                // The delay is looked up by method name, so renaming OnChanageLang without
                // changing this string stops the broadcast.
                Invoke("OnChanageLang", 0.2f);
                
                Singleton<MySoundManager>.Instance.SoundEffect(SEffectType.Click_1);
        }

        void OnChanageLang()
        {
                OnChangeLocalization();
        }

        public void GooglePlusClearDefaultAccount()
        {
                Singleton<GooglePlusAPI>.Instance.ClearDefaultAccount();
                Singleton<MySoundManager>.Instance.SoundEffect(SEffectType.Click_1);
        }

        public void ChangeGoogleAccount(string aID)
        {

                googleAcount = aID;

        }

        void OnPlayServiceLogin()
        {
        }

        void OnFaceBookLoginOut()
        {
        }

        public void FacebookLogOut()
        {
        }

        public void ClearDefaultGoogleAccount()
        {
                Singleton<GooglePlusAPI>.Instance.ClearDefaultAccount();
        }

        public void OpenRatePopup()
        {

                Singleton<MySoundManager>.Instance.SoundEffect(SEffectType.Click_1);
                // On Android a market: URL opens the store listing, not a browser page.
                Application.OpenURL(rateUrl);
                
                // send view 
                Singleton<AndroidGoogleAnalytics>.Instance.SendEvent(MasterGameManager.GameName + "OptionWindow", "Open Page", "OpenRatePopup");
                
        }

        



        #region the tweening method 

        public void OpenWindow()
        {
                // sound 
                Singleton<MySoundManager>.Instance.SoundEffect(SEffectType.Click_1);
                                Singleton<MySoundManager>.Instance.SoundEffect (SEffectType.Whoosh);
                windowRoot.SetActive(true);
                // The flag is set opposite to the target state because WindowTweenFinish toggles
                // it, so after the forward tween it reads true.
                isWindowOpen = false;
                windowTweener.PlayForward();
                
                // Blocks the back key until WindowTweenFinish, so a back press cannot start a
                // close in the middle of the open tween.
                bkManager.isBlockBackStep = true;
                // Lets the back key close this window, and CloseWindow removes the handler again.
                bkManager.AddBackStepMethod(CloseWindow);
                
                // send view 
                Singleton<AndroidGoogleAnalytics>.Instance.SendView(MasterGameManager.GameName + "Option Window");
        }

        public void CloseWindow()
        {
                // sound 
                Singleton<MySoundManager>.Instance.SoundEffect(SEffectType.Click_1);
                                Singleton<MySoundManager>.Instance.SoundEffect (SEffectType.Whoosh);
                // Set to true so the toggle in WindowTweenFinish makes it false and the root is
                // hidden.
                isWindowOpen = true;

                windowTweener.PlayReverse();

                bkManager.isBlockBackStep = true;
                bkManager.RemoveBackStepMethod(CloseWindow);
                // send view 
                Singleton<AndroidGoogleAnalytics>.Instance.SendView(MasterGameManager.GameName + "Menu scene");
        }

        public void WindowTweenFinish()
        {

                // After OpenWindow this goes from false to true, and after CloseWindow from true
                // to false.
                isWindowOpen = !isWindowOpen;

                if (isWindowOpen == true)
                {

                } else
                {
                        // The root is hidden only after the reverse tween ends, so the closing
                        // animation stays visible.
                        windowRoot.SetActive(false);

                }

                // back key manager 
                bkManager.isBlockBackStep = false;

        }
        #endregion
}
