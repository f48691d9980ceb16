// The start's "Main Scene": the managers, the world (camera, sea, hero, tile generator and its prefabs) and the UI
// of a single run, with the references and callbacks that the scene file would hold. Other windows: MainScene.*.cs.
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;
using VacuumShaders.CurvedWorld;
using static Scenes;

public static partial class MainScene
{
    // What the scene's build methods (here and in MainScene.*.cs) share.
    public static GameObject uiRoot, menuUI, playUI, shopScrollView, optionWindow, multiMenu;
    /// <summary>
    /// Shared between Build, its helpers and the other MainScene parts. Each is null until the step
    /// that assigns it, so the order of calls in Build matters.
    /// </summary>
    public static Camera mainCam, uiCam;
    public static SpawnPool defaultPool, tilePool;
    public static MyCharacterController hero;
    public static GroundTileManager tiles;
    public static PlayerShopManager shop;
    public static MultigameManager multi;
    public static MyOptionWindowManager options;
    public static Transform humanDeathEffect;

    /// <summary>
    /// Small, 0.01 on each axis, is the start scale of most windows' pop-in tweens here, which grow
    /// to One.
    /// </summary>
    static readonly Vector3 Zero = Vector3.zero, One = Vector3.one, Small = new Vector3(0.01f, 0.01f, 0.01f);

    /// <summary>
    /// Order: managers and pools, cameras, the UI root, the windows the managers open, the world,
    /// the result window, UIManager and pause, the menu buttons, then the four partial builders.
    /// Those look up objects made above.
    /// </summary>
    public static void Build()
    {
        Saves();
        Add<MySoundManager>(Obj("MySoundManager"));
        Add<MyTagManager>(Obj("MyTagManager"));
        Add<BackKeyManager>(Obj("BackKeyManager")).backstepHoldTime = 0.3f;

        // Three pools are made. Effects is not kept in a field, while Default and Tile are.
        defaultPool = Pool("Default");
        Pool("Effects");
        tilePool = Pool("Tile");
        // Must exist before Character runs at the shop step, because each character's
        // SetCharacterAnimation takes this transform.
        humanDeathEffect = Effect("HumanDeathEffect");

        // camSTC and camTurn go on to BuildHero, and camTweenSet to UIManager.
        BuildCameras(out SmoothTransformConstraint camSTC, out TweenRotation camTurn, out MyCameraTweenSet camTweenSet);

        uiRoot = UIRootWithCamera(out uiCam);
        Add<HUDRoot>(Obj("HUD", uiRoot));
        menuUI = Obj("MenuUI", uiRoot);
        playUI = Obj("PlayUI", uiRoot);

        // Windows that the managers below open.
        MyLoadingScreen loading = Add<MyLoadingScreen>(Obj("MyLoadingScreen"));
        GameObject loadingScreen = Off(Sprite("LoadingScreen", uiRoot, "black").gameObject);
        // The loading screen grows in y from 0 to 1 in 0.4 s, then calls the loading manager's
        // finish handler.
        loading.loadinsScreentweens = new UITweener[] { TScale(loadingScreen, V3(1, 0, 1), One, 0.4f, loading.LoadingScreenTweenFinish) };

        ConfirmWindowManager confirm = Add<ConfirmWindowManager>(Obj("ConfirmWindowManager"));
        confirm.root = Off(Obj("ConfirmWindow", uiRoot));
        // The window pattern used below: a root object, a scale tween from Small to One in 0.25 s,
        // and the manager's own finish callback.
        confirm.tweenScale = TScale(confirm.root, Small, One, 0.25f, confirm.OnTweenFinish);
        confirm.contentLabel = Label("ContentLbl", confirm.root, "", 0, 80);
        Button("YesBtn", confirm.root, -120, -100, confirm.YesBtnClicek);
        Button("NoBtn", confirm.root, 120, -100, confirm.NoBtnClicked);

        ToastManager toast = Add<ToastManager>(Obj("ToastManager"));
        toast.root = Off(Obj("Toast", uiRoot, 0, -400));
        toast.toastMessageLabel = Label("ToastLbl", toast.root, "");
        toast.maintainTime = 2f;
        // The toast grows from 0.8 to full scale over 2 s, the same length as maintainTime.
        toast.toastTweenScale = TScale(toast.root, V3(0.8f, 0.8f, 1), One, 2f, toast.ToastTweenOnFinish);

        GameDataManager data = Add<GameDataManager>(Obj("GameDataManager"));
        data.cdata = new GameData();
        data.saveTagCoin = "coin";
        data.saveTagStar = "star";
        data.saveTagNoAdsItem = "noAdsItem";

        Add<MasterGameManager>(Obj("MasterGameManager")).gameVersion = 1.0f;

        AdsMobManager ads = Add<AdsMobManager>(Obj("AdsMobManager"));
        ads.MY_BANNERS_AD_UNIT_ID = "banner-unit";
        ads.MY_INTERSTISIALS_AD_UNIT_ID = "interstitial-unit";
        ads.callNumberIntersialAd = 4;

        MenuController menu = Add<MenuController>(Obj("MenuController"));
        // An empty array rather than null, so the menu controller gets a list with no objects.
        Set(menu, "menuUseGo", new GameObject[0]);

        ScoreRankingManager ranking = Add<ScoreRankingManager>(Obj("ScoreRankingManager"));
        ranking.sTagHighScore = "highScore";
        // Two leaderboards, single and multi, each paired with a rank label on the menu at x -200
        // and 200.
        ranking.lbData = new List<ScoreRankingManager.LeaderBoardData>
        {
            new ScoreRankingManager.LeaderBoardData { leaderboardId = "leaderboard_single", rankLbl = Label("SingleRankLbl", menuUI, "-", -200, 300) },
            new ScoreRankingManager.LeaderBoardData { leaderboardId = "leaderboard_multi", rankLbl = Label("MultiRankLbl", menuUI, "-", 200, 300) },
        };

        AchievementManager achieve = Add<AchievementManager>(Obj("AchievementManager"));
        // Three achievements, all of Type01, with targets 10, 50 and 100.
        achieve.aArchievementData = new[]
        {
            Achievement(10, "achievement_10"), Achievement(50, "achievement_50"), Achievement(100, "achievement_100"),
        };

        GameRatePopUpManager rate = Add<GameRatePopUpManager>(Obj("GameRatePopUpManager"));
        rate.rateUrl = "market://details?id=game.hop";
        rate.ratePopupSaveTag = "ratePopup";
        rate.sTagRateCheckCount = "rateCheckCount";
        rate.activeCount = 5;

        // Left unset here. BuildMenuExtras finds this object and fills in its page addresses.
        SocialGroupManager social = Add<SocialGroupManager>(Obj("SocialGroupManager"));

        MoneyPurchaseManager money = Add<MoneyPurchaseManager>(Obj("MoneyPurchaseManager"));
        // Coin packs of 500, 1500 and 5000 coins, bought by the three buttons below in that order.
        money.coin_1_ItemNum = 500;
        money.coin_2_ItemNum = 1500;
        money.coin_3_ItemNum = 5000;
        // BuildMenuExtras later finds this window by the name "CoinShopWindow" to add a coin
        // label.
        GameObject coinShop = Off(Obj("CoinShopWindow", uiRoot));
        WindowTweenManager coinShopWin = Add<WindowTweenManager>(coinShop);
        coinShopWin.windowRoot = coinShop;
        coinShopWin.windowTweener = TScale(coinShop, Small, One, 0.25f, coinShopWin.OnWindowTweenFinish);
        money.purchaseWindow = coinShopWin;
        // Button returns the button's GameObject, which then parents its price label. The label
        // shows "-" until the manager sets it.
        money.coin_1_ItemCostLbl = Label("Coin1PriceLbl", Button("Coin1Btn", coinShop, 0, 200, money.BuyCoinItem_1), "-");
        money.coin_2_ItemCostLbl = Label("Coin2PriceLbl", Button("Coin2Btn", coinShop, 0, 50, money.BuyCoinItem_2), "-");
        money.coin_3_ItemCostLbl = Label("Coin3PriceLbl", Button("Coin3Btn", coinShop, 0, -100, money.BuyCoinItem_3), "-");
        money.noAds_ItemCostLbl = Label("NoAdsPriceLbl", Button("NoAdsItemBtn", coinShop, 0, -250, money.BuyNoAdsItem), "-");
        Button("CoinShopCloseBtn", coinShop, 250, 350, money.CloseCoinPurchaseWindow);

        ApplicationQuitManager quit = Add<ApplicationQuitManager>(Obj("ApplicationQuitManager"));
        quit.applicationQuitWindowRoot = Off(Obj("QuitWindow", uiRoot));
        quit.applicationQuitWindowTweener = TScale(quit.applicationQuitWindowRoot, Small, One, 0.25f, quit.TweenFinish);
        Label("QuitLbl", quit.applicationQuitWindowRoot, "Quit?", 0, 80);
        Button("QuitBtn", quit.applicationQuitWindowRoot, -120, -100, quit.ApplicationQuitBtn);
        Button("QuitCancelBtn", quit.applicationQuitWindowRoot, 120, -100, quit.CloseApplicationQuitWindow);

        MyGameOption option = Add<MyGameOption>(Obj("MyGameOption"));
        // optionWindow must be set here, before BuildScenery, BuildOptions and BuildMenuExtras add
        // buttons to it.
        optionWindow = Off(Obj("OptionWindow", uiRoot));
        option.bGsoundOnSprite = new[] { Sprite("On", Button("MusicBtn", optionWindow, -120, 200, option.ChangeOnOffBGSound), "on").gameObject };
        option.effectSoundOnSprite = new[] { Sprite("On", Button("EffectBtn", optionWindow, 120, 200, option.ChangeOnOffEffSound), "on").gameObject };
        options = Add<MyOptionWindowManager>(Obj("MyOptionWindowManager"));
        options.windowRoot = optionWindow;
        options.windowTweener = TScale(optionWindow, Small, One, 0.25f, options.WindowTweenFinish);
        options.versionLabel = Label("VersionLbl", menuUI, "", 0, -600);
        options.facebookLoginOutLbl = Label("AccountLbl", optionWindow, "", 0, -150);
        Button("OptionCloseBtn", optionWindow, 250, 350, options.CloseWindow);
        Button("RateBtn", optionWindow, -120, 0, options.OpenRatePopup);
        Button("AccountBtn", optionWindow, 120, 0, options.GooglePlusClearDefaultAccount);

        // Character shop: the window, the menu icon and the characters (the items are MainScene.Shop.cs).
        shop = Add<PlayerShopManager>(Obj("PlayerShopManager"));
        GameObject shopWindow = Obj("ShopWindow", uiRoot);
        shop.shopWindowRoot = shopWindow;
        shop.shopWindowTweener = TScale(shopWindow, Small, One, 0.25f, shop.TweenFinish);
        // BuildShop fills this scroll view with one row per playerItems entry, so playerItems
        // below must be set before BuildShop runs.
        shopScrollView = Off(Obj("ScrollView", shopWindow));
        shop.scrollviewPanel = shopScrollView;
        Button("ShopCloseBtn", shopWindow, 250, 450, shop.CloseShop);
        Set(shop, "selectedCharacterIconSpawnPos", Obj("CharacterIcon", menuUI, 0, 100).transform);
        shop.playerPool = defaultPool;
        // Four characters, priced 0, 100, 200 and 500.
        shop.playerItems = new[] { Character("Hopper", 0), Character("Runner", 100), Character("Swimmer", 200), Character("Knight", 500) };
        // An empty list that BuildShop appends each row to.
        shop.lPlayerShopItems = new List<PlayerShopItem>();
        shop.sTagplayerItem = "playerItem";
        shop.sTagSelectedItem = "selectedItem";

        // Created with no fields set. UIManager takes it below, and BuildMulti fills it.
        multi = Add<MultigameManager>(Obj("MultigameManager"));

        // The world: sea, hero, tiles, scenery.
        HudTextManager hudText;
        // BuildHero sets hero. BuildTiles, UIManager and the tap buttons all read it, so BuildHero
        // has to come first.
        BuildHero(camSTC, camTurn, out hudText);
        BuildTiles();
        BuildScenery();

        // The result window with the continue countdown.
        ResultWindowManager result = Add<ResultWindowManager>(Obj("ResultWindowManager"));
        // Found by the name "ResultWindow" in BuildMenuExtras, which adds the best score and the
        // screenshot button.
        result.windowRoot = Obj("ResultWindow", uiRoot);
        result.windowTweener = TScale(result.windowRoot, Small, One, 0.25f, result.OnWindowTweenFinish);
        result.resultLbl = Label("ResultLbl", result.windowRoot, "0", 0, 250);
        result.gotoMenuBtn = Button("ToMenuBtn", result.windowRoot, -150, -250, result.GoToMenuBtn).transform;
        result.ReloadBtn = Button("ContinueBtn", result.windowRoot, 150, -250, result.ReStartBtn).transform;
        result.nextLevelBtn = Button("NextBtn", result.windowRoot, 150, -400, result.NextBtn).transform;
        MyTimeBar timeBar = TimeBar("ContinueTimeBar", result.windowRoot, 0, 50, "7");

        // UIManager: the menu and play groups, labels, the touch guide and the tap panel.
        UIManager ui = Add<UIManager>(Obj("UIManager"));
        ui.uiCam = uiCam;
        ui.gamCam = mainCam;
        ui.mgManager = multi;
        ui.camTweenSet = camTweenSet;
        ui.mCtrl = hero;
        // UIManager and the hero hold references to each other.
        hero.uiManager = ui;
        ui.continueMenuTimeBar = timeBar;
        ui.reachGoalBonusScore = 50;
        // The menu slides up from 0 to 1500 while the play UI comes down from 1500 to 0, both in
        // 0.3 s.
        ui.mMenuUITweenPlay = Group(menuUI, TPos(menuUI, Zero, V3(0, 1500, 0), 0.3f));
        ui.mPlayUITweenPlay = Group(playUI, TPos(playUI, V3(0, 1500, 0), Zero, 0.3f));
        ui.coinLbl = Label("CoinLbl", uiRoot, "0", -250, 600);
        ui.highDistanceLbl = Label("HighScoreLbl", menuUI, "0", -200, 400);
        ui.multiScoreLbl = Label("MultiScoreLbl", menuUI, "0", 200, 400);
        ui.menuDistanceLbl = Label("LastScoreLbl", menuUI, "0", 0, 500);
        ui.playDistanceLbl = Label("DistanceLbl", playUI, "0 / 0", 0, 500);
        ui.playDistanceLblTween = TScale(ui.playDistanceLbl.gameObject, V3(1.3f, 1.3f, 1), One, 0.2f);
        // The touch guide is a button over the whole UI root. Its scale tween runs from 0.01 to
        // full in 0.3 s.
        GameObject guide = Off(Button("TouchGuide", uiRoot, 0, 0, ui.OnClickedTouchGuid));
        ui.touchGuidTween = TScale(guide, Small, One, 0.3f);
        ui.characterControllTapPanel = Off(Obj("TapPanel", uiRoot));
        // The two tap buttons, at x -180 and 180, call the hero's left and right moves.
        Button("TapLeft", ui.characterControllTapPanel, -180, -300, hero.LeftMove);
        Button("TapRight", ui.characterControllTapPanel, 180, -300, hero.RightMove);
        ui.msBar = SpecialBar(hudText);
        // Four frames at one frame per second, "3", "2", "1" and "Go", then
        // MultiStartSequenceFinish.
        ui.myUiSpriteAnimation = Countdown("StartCountdown", ui.MultiStartSequenceFinish, "3", "2", "1", "Go");
        multiMenu = Off(Obj("MultiMenu", uiRoot));
        ui.multiMenuRoot = multiMenu;
        ui.multiMenuTween = TScale(multiMenu, Small, One, 0.25f, ui.OnFinishMultiModeMenu);
        Button("MultiCloseBtn", multiMenu, 250, 550, ui.CloseMultiModeMenuBtn);

        // Pause: resume with its countdown, restart, or back to the menu.
        MyPauseController pause = Add<MyPauseController>(Obj("MyPauseController"));
        pause.pauseBtn = new[] { Button("PauseBtn", playUI, 300, 580, pause.MenuPause) };
        pause.pauseMenuRoot = Off(Obj("PauseMenu", uiRoot));
        Button("ResumeBtn", pause.pauseMenuRoot, 0, 150, pause.ResuemBtn);
        Button("RestartBtn", pause.pauseMenuRoot, 0, 0, pause.RestartGameBtn);
        Button("ToMenuBtn", pause.pauseMenuRoot, 0, -150, pause.GoToMenu);
        // Three frames, then MenuUnPause resumes the game.
        pause.resumCounterAnimation = Countdown("ResumeCounter", pause.MenuUnPause, "3", "2", "1");
        pause.useResumeCount = true;

        // The menu's buttons.
        Button("PlayBtn", menuUI, 0, -200, ui.StartSinglePlayBtn);
        Button("MultiBtn", menuUI, 0, -350, ui.OpenMultiModeMenuBtn);
        Button("ShopBtn", menuUI, -250, -500, shop.OpenShop);
        Button("CoinShopBtn", menuUI, -250, 600, money.OpenCoinPurchaseWindow);
        Button("OptionBtn", menuUI, 250, -500, options.OpenWindow);
        data.buyNoAdsItemBtn = Button("NoAdsBtn", menuUI, 250, 600, money.BuyNoAdsItem);
        // Created with no handler. BuildMenuExtras adds the more-games click.
        data.moreGameBtn = Button("MoreGameBtn", menuUI, 0, -500);
        Add<OpenLeaderboardBtn>(Button("LeaderboardBtn", menuUI, -100, -650)).game = GameMode.SingleMode;
        Add<OpenLeaderboardBtn>(Button("MultiLeaderboardBtn", menuUI, 100, -650)).game = GameMode.MultiMode;
        Button("AchievementBtn", menuUI, -250, -650, achieve.ShowAchievementUI);
        Button("ShareBtn", menuUI, 250, -650, social.SocialShare);

        // These run last because they look up objects by name and read the statics set above.
        BuildShop();
        BuildOptions();
        BuildMenuExtras();
        BuildMulti();
    }

    static AchievementManager.ArchievementData Achievement(int target, string id)
    {
        return new AchievementManager.ArchievementData { aType = AchievementManager.ArchievementType.Type01, targetNum = target, achievemtId = id };
    }

    /// <summary>
    /// Puts a MultiTweenPlay on go holding the given tweens. params allows a single tween, as for
    /// the sky.
    /// </summary>
    static MultiTweenPlay Group(GameObject go, params UITweener[] tweeners)
    {
        MultiTweenPlay m = Add<MultiTweenPlay>(go);
        m.tweeners = tweeners;
        return m;
    }

    /// <summary>
    /// The sprite starts on frames[0], so frames must not be empty. At 1 frame per second, n frames
    /// take about n seconds before done is called.
    /// </summary>
    static MyUISpriteAnimation Countdown(string name, EventDelegate.Callback done, params string[] frames)
    {
        MyUISpriteAnimation a = Add<MyUISpriteAnimation>(Off(Sprite(name, uiRoot, frames[0]).gameObject));
        a.frames = frames;
        a.framesPerSecond = 1f;
        EventDelegate.Add(a.onFinished, done);
        return a;
    }

    // A character of the shop: model with its animator, its material and the death effect.
    static PlayerItem Character(string name, int price)
    {
        GameObject p = Host.NewPrefab(name);
        Add<Animator>(Obj("Model", p));
        Add<SetCharacterAnimation>(p).humanDeathEffect = humanDeathEffect;
        CatchedMaterial cm = Add<CatchedMaterial>(p);
        // Each character gets its own material, named after it. Shader.Find returns null when the
        // shader is not part of the build.
        cm.catchedMaterial = new Material(Shader.Find("Unlit/Texture")) { name = name };
        cm.mTrans = p.transform;
        return new PlayerItem { playerPrefab = p.transform, price = price };
    }

    /// <summary>
    /// ignoreTimeScale false ties these world tweens to Time.timeScale, so they do not advance
    /// while it is 0.
    /// </summary>
    static T World<T>(T t) where T : UITweener { t.ignoreTimeScale = false; return t; }

    // A hopper (the hero, an enemy, another player): the step on x and z on the object, the jump on its Body.
    static GameObject Hop(GameObject go, float time, out TweenPosition xz, out TweenPosition y, EventDelegate.Callback done = null)
    {
        // The step on x and z has zero endpoints. Only this tween gets done, so a finished step is
        // reported once, not again by the jump.
        xz = World(TPos(go, Zero, Zero, time, done));
        GameObject body = Obj("Body", go);
        // The jump goes from 0.5 above the body's rest position down to zero, over the same time
        // as the step.
        y = World(TPos(body, V3(0, 0.5f, 0), Zero, time));
        body.transform.localPosition = Zero;
        return body;
    }

    static void BuildCameras(out SmoothTransformConstraint camSTC, out TweenRotation camTurn, out MyCameraTweenSet set)
    {
        // Chain: CameraFollow follows the hero without output on y, CameraTurn turns 0 to -90 on
        // y, CameraRig orbits, and Main Camera looks down at 45°, 45°.
        GameObject follow = Obj("CameraFollow");
        camSTC = Add<SmoothTransformConstraint>(follow);
        camSTC.outputPosY = false;
        GameObject turn = Obj("CameraTurn", follow);
        camTurn = World(TRot(turn, Zero, V3(0, -90, 0), 0.3f));
        GameObject rig = Obj("CameraRig", turn);
        set = Add<MyCameraTweenSet>(rig);
        set.positionTween = World(TPos(rig, V3(-4, 6, -6), V3(-3, 8, -4), 0.6f));
        // A looping 360° turn every 30 s around the rig.
        set.aroundRotateTween = World(TRot(rig, Zero, V3(0, 360, 0), 30f));
        set.aroundRotateTween.style = UITweener.Style.Loop;
        set.initalSetRotateTween = World(TRot(rig, Zero, Zero, 0.6f));
        GameObject cam = Obj("Main Camera", rig);
        // The MainCamera tag is what Unity's Camera.main looks for.
        cam.tag = "MainCamera";
        cam.transform.localEulerAngles = V3(45, 45, 0);
        mainCam = Add<Camera>(cam);
    }

    static void BuildHero(SmoothTransformConstraint camSTC, TweenRotation camTurn, out HudTextManager hudText)
    {
        GameObject go = Obj("Hero");
        hero = Add<MyCharacterController>(go);
        hero.ownTrans = go.transform;
        // The hero hops in 0.15 s. The step tween's finish calls MoveTweenFinish.
        GameObject body = Hop(go, 0.15f, out hero.moveXZTween, out hero.moveYTween, hero.MoveTweenFinish);
        hero.characterSpawnPos = Obj("CharacterPos", body).transform;
        hero.rig = Add<Rigidbody>(go);
        // Kinematic and without gravity, so physics does not move the body; the tweens do.
        hero.rig.isKinematic = true;
        hero.rig.useGravity = false;
        Add<BoxCollider>(go).size = V3(0.6f, 1, 0.6f);
        go.tag = MyTagManager.Tag_Player;
        hero.deathEffectPref = Effect("DeathEffect");
        hero.ghosteffectPref = Effect("GhostEffect");
        hero.camSTC = camSTC;
        // From here the camera follow tracks the hero's transform.
        camSTC.target = go.transform;
        hero.camYRotateTween = camTurn;
        hero.hTextColor = Color.yellow;
        hero.isReadyToMove = true;

        // The sea follows the hero on x and z; its water rises on a time-out.
        GameObject sea = Obj("Sea", null, 0, -2, 0);
        hero.seaSTC = Add<SmoothTransformConstraint>(sea);
        // Like the camera, the sea follows the hero on x and z but not on y.
        hero.seaSTC.outputPosY = false;
        hero.seaSTC.target = go.transform;
        GameObject water = Obj("Water", sea);
        // The water rises 4 units in 1.5 s and then calls the hero's handler.
        hero.seaLevelUpTween = World(TPos(water, Zero, V3(0, 4, 0), 1.5f, hero.OnSealevelUpTweenFinish));
        MyMaterialTextureOffset scroll = Add<MyMaterialTextureOffset>(water);
        scroll.mat = new Material(Shader.Find("Unlit/Texture")) { name = "SeaWater" };
        scroll.offsetSpeed = new Vector2(0.05f, 0.02f);

        // Texts floating over the hero.
        GameObject hudPrefab = Host.NewPrefab("HudText");
        MyHUDText hudLabel = Add<MyHUDText>(hudPrefab);
        hudLabel.labelTemplate = Label("Text", hudPrefab, "");
        // The label is a template and stays inactive.
        hudLabel.labelTemplate.gameObject.SetActive(false);
        hudText = Add<HudTextManager>(go);
        hudText.hudTextPrefab = hudPrefab;
        // The Head point, 1.5 above the hero, is where the floating texts are placed.
        hudText.hudTextTargetPos = Obj("Head", go, 0, 1.5f, 0).transform;
        hudText.targetsCamera = mainCam;
        hudText.uiCamera = uiCam;
        hero.hTextManager = hudText;
    }

    /// <summary>
    /// Reads hero and tilePool, which Build sets before calling this.
    /// </summary>
    static void BuildTiles()
    {
        tiles = Add<GroundTileManager>(Obj("GroundTileManager"));
        tiles.cCtrl = hero;
        tiles.tileSpawnRoot = Obj("Tiles").transform;
        tiles.startPos = Obj("StartPos").transform;
        tiles.tileWidth = 1f;
        tiles.tilePool = tilePool;
        tiles.allowDistanceFromTile = 0.1f;
        tiles.probabilityBonusItem = 30;

        // The cell: bounces under the hero, sinks on the pillar, moves the tile root along x or z.
        GameObject cell = Host.NewPrefab("Tile");
        GroundTile gt = Add<GroundTile>(cell);
        gt.ownTrans = cell.transform;
        GameObject bounce = Obj("Bounce", cell);
        gt.bounceTween = World(TPos(bounce, Zero, Zero, 0.2f));
        GameObject pillar = Obj("Pillar", bounce);
        gt.moveTweenY = World(TPos(pillar, Zero, Zero, 2f));
        // PingPong makes the pillar go back and forth instead of stopping at the end.
        gt.moveTweenY.style = UITweener.Style.PingPong;
        GameObject root = Obj("TileRoot", pillar);
        gt.moveTweenXZ = World(TPos(root, Zero, Zero, 2f));
        gt.moveTweenXZ.style = UITweener.Style.PingPong;
        gt.tileRoot = root.transform;
        // Moving tiles take between 1.5 and 3 s.
        gt.moveTweenDurationMin = 1.5f;
        gt.moveTweenDurationMax = 3f;
        tiles.tilePref = cell.transform;

        tiles.groundTilePrefs = new[] { Piece("Ground"), Piece("Grass") };
        tiles.movingTilePrefs = new[] { Piece("MovingGround") };
        tiles.bgdDecoPref = new[] { Thing("Tree"), Thing("Rock") };
        tiles.bonusItemPref = new[] { Thing("Coin") };
        Transform spike = Thing("Spike");
        // The spike's collider is a trigger, with no solid contact.
        BoxCollider c = Add<BoxCollider>(spike.gameObject);
        c.isTrigger = true;
        tiles.obstacleItemPref = new[] { spike };

        GameObject e = Host.NewPrefab("Enemy");
        EnemyCharacterController ec = Add<EnemyCharacterController>(e);
        ec.ownTrans = e.transform;
        // The enemy hops in 0.3 s, twice the hero's 0.15 s. The Animator goes on the Body that Hop
        // returns.
        ec.ani = Add<Animator>(Hop(e, 0.3f, out ec.moveXZTween, out ec.moveYTween));
        c = Add<BoxCollider>(e);
        c.isTrigger = true;
        tiles.enemyPrefs = new[] { e.transform };
    }

    /// <summary>
    /// Each ground piece is a prefab with a GroundTileSize of height 1 and 0.5 on x and z.
    /// </summary>
    static Transform Piece(string name)
    {
        GameObject p = Host.NewPrefab(name);
        GroundTileSize s = Add<GroundTileSize>(p);
        s.height = 1f;
        s.widthX = 0.5f;
        s.widthZ = 0.5f;
        return p.transform;
    }

    static Transform Thing(string name) { return Host.NewPrefab(name).transform; }

    static void BuildScenery()
    {
        SkinBackgroundManager skins = Add<SkinBackgroundManager>(Obj("SkinBackgroundManager"));
        skins.skinBgManagers = new[]
        {
            Skin(skins.gameObject, "DefaultSkin", "Cloud", "Island"),
            Skin(skins.gameObject, "WinterSkin", "SnowCloud", "Iceberg"),
        };
        // These skin buttons go on the option window, so optionWindow has to be set before
        // BuildScenery.
        Add<SkinChangeBtn>(Button("DefaultSkinBtn", optionWindow, -120, -450)).skinType = SkinManager.SkinType.Default;
        Add<SkinChangeBtn>(Button("WinterSkinBtn", optionWindow, 120, -450)).skinType = SkinManager.SkinType.Winter;

        GameObject curved = Obj("CurvedWorld");
        MyCurveTransientController bend = Add<MyCurveTransientController>(curved);
        bend.cgCtrl = Add<CurvedWorld_Controller>(curved);
        // The bend moves from 0 to -4 on x and from 0 to -2 on z.
        bend.x_Axis_Bend_Size_from = 0f;
        bend.x_Axis_Bend_Size_to = -4f;
        bend.z_Axis_Bend_Size_from = 0f;
        bend.z_Axis_Bend_Size_to = -2f;
        GameObject sky = Obj("Sky", curved, 0, 20, 0);
        // The sky turns from 0 to 10° on z in 2 s, inside a MultiTweenPlay.
        bend.mTween = Group(sky, World(TRot(sky, Zero, V3(0, 0, 10), 2f)));
    }

    /// <summary>
    /// Places thing i at x = -10 + 20·i, z 15. With two things that gives x -10 and 10.
    /// </summary>
    static BackgroundSpawnManager Skin(GameObject parent, string name, params string[] things)
    {
        BackgroundSpawnManager b = Add<BackgroundSpawnManager>(Obj(name, parent));
        b.bgPool = defaultPool;
        b.bgPrefs = new Transform[things.Length];
        for (int i = 0; i < things.Length; i++)
        {
            b.bgPrefs[i] = Thing(things[i]);
            b.bgPrefs[i].localPosition = V3(-10 + 20 * i, 0, 15);
        }
        return b;
    }

    /// <summary>
    /// The special bar on the play UI: a progress bar, a player indicator that pulses from 1.3
    /// times its size back to normal, and a goal mark 300 units to the right.
    /// </summary>
    static MySpecailBar SpecialBar(HudTextManager hudText)
    {
        GameObject go = Obj("SpecialBar", playUI, -150, 450);
        MySpecailBar bar = Add<MySpecailBar>(go);
        bar.hTextManager = hudText;
        bar.hTextColor = Color.cyan;
        bar.uiBar = Add<UIProgressBar>(Obj("WaveBar", go));
        bar.playerIndicator = Sprite("PlayerIndicator", go, "player").transform;
        bar.playerIndicatorTween = TScale(bar.playerIndicator.gameObject, V3(1.3f, 1.3f, 1), One, 0.2f);
        bar.goalPos = Sprite("Goal", go, "goal", 300, 0).transform;
        return bar;
    }
}
