// The start's "Toolkit" scene: each reusable component that the game's scene does not place, once, with what it
// needs around it and a button for the jobs that have no trigger of their own. World objects are under "Stage".
using System.Collections;
using PathologicalGames;
using Swing.Editor;
using UnityEngine;
using static Scenes;

public static class ToolkitScene
{
    public static void Build()
    {
        SpawnPool pool = Pool("Effects");
        GameObject ui = UIRootWithCamera(), stage = Obj("Stage");
        int row = 0;
        GameObject B(string n, params EventDelegate.Callback[] h) { return Button(n, ui, 300, 600 - 40 * row++, h); }

        // 1. Group control: the mode manager, a MultiController with two items, a lone item, the auto trigger, visualizers.
        PlayGameModeManager pgm = Add<PlayGameModeManager>(Obj("PlayGameModeManager"));
        B("PlayBtn", () => pgm.curPlayGameMode = PlayGameMode.Play);
        B("ResetBtn", () => pgm.curPlayGameMode = PlayGameMode.Reset);
        MultiController mc = Add<MultiController>(Obj("MultiController"));
        mc.pgManager = pgm;
        mc.isHoldingOnAction = true;
        mc.OnClickSEffect = SEffectType.Click_2;
        mc.button = B("GroupBtn").GetComponent<UIButton>();
        GameObject block = Obj("Block", stage);
        Multi_NGUI_Tween mt = Add<Multi_NGUI_Tween>(block);
        mt.pgManager = pgm;
        mt.multiController = mc;
        mt.sequencetype = Multi_NGUI_Tween.TweenFinishAction.NextStop;
        mt.uiTweeners = new UITweener[] { TPos(block, V3(0, 0, 0), V3(0, 2, 0), 1f), TPos(block, V3(0, 2, 0), V3(0, 0, 0), 1f) };
        mt.groupActionSEffect = SEffectType.Whoosh;
        mt.noticeSEffect = SEffectType.Hint;
        MyTweenTimeVisualizer tv = Add<MyTweenTimeVisualizer>(Sprite("TweenTimeFill", ui, "fill", -300, 600).gameObject);
        tv.timerSprite = tv.GetComponent<UISprite>();
        mt.tVisual = tv;
        GameObject spinner = Obj("Spinner", stage, 2, 0, 0);
        TRot(spinner, V3(0, 0, 0), V3(0, 0, 180), 0.5f);
        OnClickTweenPlayer item = Add<OnClickTweenPlayer>(spinner);
        item.pgManager = pgm;
        item.multiController = mc;
        item.groupActionSEffect = SEffectType.Jumping;
        item.noticeSEffect = SEffectType.Water;
        GameObject pusher = Obj("Pusher", stage, 4, 0, 0);
        UITweener pushTween = TPos(pusher, V3(4, 0, 0), V3(4, 1, 0), 0.5f);
        pushTween.delay = 1f;
        OnClickTweenPlayer solo = Add<OnClickTweenPlayer>(pusher);
        solo.pgManager = pgm;
        solo.button = B("SoloBtn").GetComponent<UIButton>();
        solo.groupActionSEffect = SEffectType.Coin;
        MyTweenTimeVisualizer dv = Add<MyTweenTimeVisualizer>(Sprite("DelayFill", ui, "fill", -300, 550).gameObject);
        dv.timerSprite = dv.GetComponent<UISprite>();
        dv.vType = MyTweenTimeVisualizer.VisualType.DelayTime;
        dv.targetTweener = pushTween;
        AutoTriggerMultiController auto = Add<AutoTriggerMultiController>(Obj("AutoTrigger"));
        auto.multiController = mc;
        auto.triggerMinTime = 8f;
        auto.triggerMaxTime = 10f;

        // 2. OnClickNGUITweenerPlay: a single player on its button, and three cards of which Card1 is the master.
        GameObject door = Obj("Door", stage, 0, 4, 0);
        OnClickNGUITweenerPlay single = Add<OnClickNGUITweenerPlay>(door);
        single.tweenPosition = new UITweener[] { TPos(door, V3(0, 4, 0), V3(1, 4, 0), 0.5f) };
        single.noticeTweeners = new UITweener[0];
        single.holdTweeningMode = true;
        single.button = B("DoorBtn").GetComponent<UIButton>();
        UITweener[] cardTweens = new UITweener[3];
        OnClickNGUITweenerPlay[] cards = new OnClickNGUITweenerPlay[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject c = Obj("Card" + (i + 1), stage, i, 6, 0);
            cardTweens[i] = TPos(c, V3(i, 6, 0), V3(i, 7, 0), 0.5f + 0.25f * i);
            cards[i] = Add<OnClickNGUITweenerPlay>(c);
            cards[i].tweenPosition = cardTweens;
            cards[i].noticeTweeners = new UITweener[0];
        }
        Set(cards[0], "_isMaster", true);
        cards[0].holdTweeningMode = true;

        // 3. Message and activation helpers.
        GameObject lamp = Obj("Lamp", stage, 0, -3, 0);
        lamp.tag = "Lamp";
        TPos(lamp, V3(0, -3, 0), V3(2, -3, 0), 0.5f);
        Add<MyNGUITweenPlayMessageReceiver>(lamp);
        MyUIButtonMessageFindTarget fwd = Add<MyUIButtonMessageFindTarget>(B("ForwardBtn"));
        fwd.targetGOName = "Lamp";
        fwd.functionName = "ForwardPlay";
        MyUIButtonMessageFindTarget back = Add<MyUIButtonMessageFindTarget>(B("BackBtn"));
        back.targetTag = "Lamp";
        back.functionName = "BackPlay";
        back.trigger = MyUIButtonMessageFindTarget.Trigger.OnRelease;
        GameObject fireworks = Off(Obj("Fireworks", stage, 0, 10, 0));
        Add<MyButtonReverseActivate>(B("FireworksBtn")).target = fireworks;
        GameObject shuttle = Obj("Shuttle", stage, -4, 0, 0);
        TweenPosition shuttleTween = TPos(shuttle, V3(-4, 0, 0), V3(-4, 0, 4), 2f);
        shuttleTween.style = UITweener.Style.PingPong;
        shuttleTween.enabled = true;
        ChangeComponentActive pp = Add<ChangeComponentActive>(B("ShuttleBtn"));
        pp.targetComponents = new MonoBehaviour[] { shuttleTween };
        pp.isPingpong = true;
        ChangeComponentActive stop = Add<ChangeComponentActive>(B("ShuttleStopBtn"));
        stop.targetComponents = new MonoBehaviour[] { shuttleTween };
        NGUISpriteChanger lights = Add<NGUISpriteChanger>(Obj("Lights", ui, -200, 300));
        lights.targetSprites = new[] { Sprite("Light1", lights.gameObject, "off"), Sprite("Light2", lights.gameObject, "off", 60) };
        B("AllLightsBtn", () => lights.ChangeAllSprite("red"));
        B("EachLightBtn", () => lights.ChangeSprite("green", "blue"));
        B("OneLightBtn", () => lights.ChangeSprite("white"));
        UIToggle toggle = Add<UIToggle>(Obj("CheckBox", ui, -200, 200));
        InteractiveCheckBox box = Add<InteractiveCheckBox>(toggle.gameObject);
        box.uitoggle = toggle;
        box.commentLbl = Label("CommentLbl", box.gameObject, "", 60);
        box.SetCallbackMethod(lights.ChangeAllSprite, "Lights to checked", "checked");
        ActiveBtnLabel abl = Add<ActiveBtnLabel>(Obj("ActiveBtnLabel", ui, -200, 100));
        abl.uibutton = Add<UIButton>(abl.gameObject);
        abl.commentLbl = Label("ActiveLbl", abl.gameObject, "Active");

        // 4. Input helpers: a swipe pad with its arrow, a sling stone seen by its own camera, the main camera's edge pan.
        NGUIDragController swipe = Add<NGUIDragController>(Sprite("SwipePad", ui, "pad", -200, 0).gameObject);
        UISprite arrow = Sprite("Arrow", swipe.gameObject, "none");
        swipe.OnDragEvent += d => arrow.spriteName = d.ToString();
        Camera slingCam = Add<Camera>(Obj("SlingCam", stage, 0, -6, -10));
        slingCam.orthographic = true;
        GameObject stone = Obj("Stone", stage, 0, -6, 0);
        Add<Rigidbody2D>(stone);
        MyProjectileDragging drag = Add<MyProjectileDragging>(stone);
        drag.gameCam = slingCam;
        drag.pivot = Obj("Sling", stage, 0, -6, 0).transform;
        GameObject mainCam = Obj("Main Camera", stage, 0, 10, -10);
        mainCam.tag = "MainCamera";
        Add<Camera>(mainCam);
        Add<CameraControl>(mainCam);

        // 5. Bars: the score bar with three goal stars and their effect, the time bar.
        MyScoreBar sb = Add<MyScoreBar>(Obj("ScoreBar", ui, 0, -200));
        sb.scoreBar = Add<UIProgressBar>(sb.gameObject);
        sb.scoreBar.value = 0;
        sb.scoreLbl = Label("ScoreLbl", sb.gameObject, "0", 0, 40);
        sb.progressBarForeground = Sprite("ScoreFg", sb.gameObject, "bar", -200);
        sb.progressBarForeground.width = 400;
        sb.starEffectPrefab = Effect("StarEffect");
        sb.useGoalScoreTween = true;
        sb.goalScoreStarTrans = new Transform[3];
        sb.goalScoreStarTweeners = new UITweener[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject star = Sprite("Star" + (i + 1), sb.gameObject, "star", 200, 30).gameObject;
            sb.goalScoreStarTrans[i] = star.transform;
            sb.goalScoreStarTweeners[i] = TScale(star, Vector3.zero, Vector3.one, 0.3f);
        }
        B("ScoreStartBtn", () => sb.SetInital(new[] { 100, 200, 400 }));
        B("ScoreBtn", () => sb.SetScore(300));
        B("StarBtn", () => sb.EffectStarActive(2));
        MyTimeBar tb = TimeBar("TimeBar", ui, 0, -300, "0");
        B("TimeBtn", () => tb.SetInital(true, 3f, MyTimeBar.BarDirection.Up), tb.StartTime);

        // 6. Resources flying between the buttons and their counters.
        FlyResourceItemManager fly = Add<FlyResourceItemManager>(Obj("FlyResourceItemManager"));
        fly.diamondPos = Label("GemCounter", ui, "Gems", -300, -500).transform;
        fly.hintPos = Label("HintCounter", ui, "Hints", 300, -500).transform;
        fly.diamondFlyItem = FlyItem("GemFly", ui, UnblockCandyResourceType.Gems);
        fly.hintFlyItem = FlyItem("HintFly", ui, UnblockCandyResourceType.Hint);
        GameObject gemBtn = null, hintBtn = null;
        gemBtn = B("GemBtn", () => fly.FireCoinResourceItem(gemBtn.transform, true, 10, () => Debug.Log("Toolkit: 10 gems landed")));
        hintBtn = B("HintBtn", () => fly.FireHintResourceItem(hintBtn.transform, false, 1, () => Debug.Log("Toolkit: 1 hint landed")));

        // 7. Effects and helpers.
        MyFireWorkEffect fw = Add<MyFireWorkEffect>(fireworks);
        fw.firewEffect = Effect("Firework").gameObject;
        fw.intervalMin = 1f;
        fw.intervalMax = 1.5f;
        fw.positionFactor = 1f;
        fw.killtime = 0.5f;
        Material glass = new Material(Shader.Find("Transparent/Diffuse")) { name = "Glass" };
        foreach (string n in new[] { "SharedQ", "OwnQ" })
        {
            GameObject go = Obj(n, stage, 0, -9, 0);
            Add<MeshRenderer>(go).sharedMaterial = glass;
            ModifyMaterialRenderQ q = Add<ModifyMaterialRenderQ>(go);
            q.isSharedMaterial = n == "SharedQ";
            q.renderQ = q.isSharedMaterial ? 3100 : 3200;
            q.isDisplayDebug = true;
        }
        GameObject boundary = Obj("Boundary", stage, 10, 0, 0);
        BoxCollider bc = Add<BoxCollider>(boundary);
        bc.isTrigger = true;
        bc.size = V3(2, 2, 2);
        Add<DespawnedBoundary>(boundary).despawndPool = pool;
        Transform crate = Host.NewPrefab("Crate").transform, ball = Host.NewPrefab("Ball").transform;
        crate.gameObject.tag = "DespanBoundaryTarget";
        Add<BoxCollider>(crate.gameObject);
        Add<BoxCollider>(ball.gameObject);
        B("DropBtn", () => pool.Spawn(crate, V3(10, 0, 0), Quaternion.identity), () => pool.Spawn(ball, V3(10.5f, 0, 0), Quaternion.identity));
        SaveConfig sc = Saves();
        B("TagsBtn", () => Debug.Log("Toolkit: tags [" + string.Join(" ", sc.GetTags()) + "]"));
        B("CoinTagBtn", () => Debug.Log("Toolkit: tag coin " + (sc.ExistsTag("coin") ? "exists" : "missing")));
        GameObject del = B("DeleteSavesBtn");
        EventDelegate.Add(del.GetComponent<UIButton>().onClick, Add<DeleteES2DefaultFolder>(del).DeleteDefaultFolder);
        DataTrans data = new DataTrans { multigameprocessIndex = 2, data = "hop" };
        B("JsonBtn", () => Debug.Log("Toolkit: json " + JsonSupport.ToJson(data)),
            () => Debug.Log("Toolkit: bytes " + JsonSupport.GetStringFromByte(JsonSupport.GetByteFromObject(data))));

        // 8. The editor part: a routine of three steps on the editor's update.
        B("EditorBtn", () => EditorCoroutine.start(EditorSteps(3)));
    }

    static FlyResourceItem FlyItem(string name, GameObject parent, UnblockCandyResourceType type)
    {
        FlyResourceItem f = Add<FlyResourceItem>(Obj(name, parent));
        f.rType = type;
        f.tweenTrans = Add<TweenTransform>(f.gameObject);
        f.tweenTrans.duration = 0.5f;
        f.tweenTrans.enabled = false;
        GameObject icon = Obj("Icon", f.gameObject);
        f.tweenPos = TPos(icon, V3(-20, 0, 0), V3(20, 0, 0), 0.5f);
        f.lbl = Label("AmountLbl", f.gameObject, "");
        return f;
    }

    static IEnumerator EditorSteps(int n)
    {
        for (int i = 1; i <= n; i++)
        {
            Debug.Log("Toolkit: editor step " + i);
            yield return null;
        }
    }
}
