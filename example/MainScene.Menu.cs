// The start's "Main Scene", the menu's other parts: sign-in memory, best score and coin labels, sharing and pages,
// the more-games panel, first-run tips and the level button.
using UnityEngine;
using static Scenes;

public static partial class MainScene
{
    /// <summary>
    /// Looks up ResultWindow, CoinShopWindow and MoreGameBtn, which Build creates earlier, so this
    /// must run after them. If a name were missing, transform.Find would return null and
    /// .gameObject would throw.
    /// </summary>
    static void BuildMenuExtras()
    {
        // This leaderboard id is the same string Build gives ScoreRankingManager's single-mode
        // entry.
        Add<MyLeaderBoardManager>(Obj("MyLeaderBoardManager")).leaderboardId = "leaderboard_single";

        GameObject result = uiRoot.transform.Find("ResultWindow").gameObject;
        ScoreRetrive best = Add<ScoreRetrive>(Obj("Best", result, 0, 150));
        best.game = GameMode.SingleMode;
        best.scoreLbl = Label("BestLbl", best.gameObject, "0");
        // The screenshot button sits at the bottom of the result window, below the best-score
        // label at y 150.
        Add<PostScreenShotBtn>(Button("ScreenshotBtn", result, 0, -400));

        RetrieveGameData coins = Add<RetrieveGameData>(uiRoot.transform.Find("CoinShopWindow").gameObject);
        Set(coins, "coinLbl", Label("CoinShopCoinLbl", coins.gameObject, "0", 0, 350));

        // Picks up the SocialGroupManager that Build added without settings. Its two page
        // addresses are filled in here, before the buttons below bind its open methods.
        SocialGroupManager social = Object.FindObjectOfType<SocialGroupManager>();
        social.PlusUrl = "https://play.google.com/store/apps/details?id=game.hop";
        social.facebookpage = "https://www.facebook.com/game.hop";
        Button("StorePageBtn", optionWindow, -120, -300, social.OpenGoogleStorePage);
        Button("FacebookPageBtn", optionWindow, 120, -300, social.OpenFaceBookPage);

        GameObject moreBtn = menuUI.transform.Find("MoreGameBtn").gameObject;
        MoreGameManager more = Add<MoreGameManager>(moreBtn);
        // Two icon sprites, at x -60 and 60 on the button, are given with five sprite names.
        more.gameIcons = new[] { Sprite("Icon1", moreBtn, "", -60, 0), Sprite("Icon2", moreBtn, "", 60, 0) };
        more.gameIconSpriteNames = new[] { "game_cube", "game_ball", "game_road", "game_maze", "game_tower" };
        more.homepageUrl = "https://play.google.com/store/apps/dev?id=hop.games";
        more.autoChangeTime = 10f;
        // Build creates MoreGameBtn with no click handler. Its onClick is wired to the more-games
        // manager here.
        EventDelegate.Add(moreBtn.GetComponent<UIButton>().onClick, more.OpenPage);

        InstanceTipManager tips = Add<InstanceTipManager>(Obj("InstanceTipManager"));
        tips.filename = "Tips.txt";
        tips.savetagPrefix = "tip";
        // TipPrefabs and spawnPos are listed in the same order: the play tip first, then the shop
        // tip.
        tips.TipPrefabs = new[] { Tip("PlayTip", "Tap to start", InstanceTipManager.TipType.Tip1), Tip("ShopTip", "New characters here", InstanceTipManager.TipType.Tip2) };
        tips.spawnPos = new[] { Obj("PlayTipPos", menuUI, 0, -120).transform, Obj("ShopTipPos", menuUI, -250, -420).transform };

        Add<LevelLoadBtn>(Button("HomeBtn", menuUI, 250, -800)).loadGame = GameMode.RootMenu;
    }

    /// <summary>
    /// Each tip becomes its own prefab with an InstanceTipItem of the given type and a child label
    /// carrying the text. Its transform is what TipPrefabs holds.
    /// </summary>
    static Transform Tip(string name, string text, InstanceTipManager.TipType type)
    {
        GameObject p = Host.NewPrefab(name);
        InstanceTipItem t = Add<InstanceTipItem>(p);
        t.tiptype = type;
        t.visualTime = 5f;
        Label("TipLbl", p, text);
        return p.transform;
    }
}
