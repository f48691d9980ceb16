// The Toolkit scene's reusable components, each job from the scene's own buttons and typed input.
using System.Linq;
using System.Text.RegularExpressions;
using UnityEditor;
using UnityEngine;
using Xunit;
using T = MyUIButtonMessageFindTarget.Trigger;

public class ToolkitTests
{
    /// <summary>
    /// World position of the object at a scene path.
    /// </summary>
    static Vector3 P(string path) { return Game.Find<Transform>(path).position; }
    /// <summary>
    /// Counts non-overlapping occurrences of s in the log. Regex.Escape makes dots and parentheses
    /// in s match literally.
    /// </summary>
    static int Count(string log, string s) { return Regex.Matches(log, Regex.Escape(s)).Count; }
    /// <summary>
    /// Sprite names of two sprites joined by one space, for example "red red".
    /// </summary>
    static string Sprites(string a, string b) { return Game.Find<UISprite>(a).spriteName + " " + Game.Find<UISprite>(b).spriteName; }

    [Fact]
    public void GroupPlaysEveryItemHoldsUntilEachFinishesAndPassesModesOn()
    {
        Game.Start("Toolkit", 0.5f);
        Assert.Equal(0.5f, Game.Find<UISprite>("UI Root/DelayFill").fillAmount, 1);
        // Before PlayBtn, taps on GroupBtn and SoloBtn play no sound at all.
        Assert.Equal(0, Count(Game.Run("wait 0.7", "tap GroupBtn", "tap SoloBtn"), "play sound"));
        // Once PlayBtn is tapped, one GroupBtn tap plays every item of the group: one Click_2 plus
        // the Whoosh and Jumping sounds.
        string log = Game.Run("tap PlayBtn", "tap GroupBtn", "tap Spinner", "wait 0.5");
        Assert.Equal(1, Count(log, "Click_2"));
        Assert.Contains("Whoosh", log);
        Assert.Contains("Jumping", log);
        Assert.Equal(0.5f, Game.Find<UISprite>("UI Root/TweenTimeFill").fillAmount, 1);
        Assert.Equal(1f, P("Stage/Block").y, 1);
        Assert.Equal(1, Count(Game.Run("wait 0.6", "tap GroupBtn"), "Click_2"));
        Game.Run("wait 1.1", "tap GroupBtn", "tap ResetBtn");
        Assert.Equal(0f, P("Stage/Block").y);
        // Of the two GroupBtn taps around PlayBtn after the reset, only one logs Click_2.
        Assert.Equal(1, Count(Game.Run("tap GroupBtn", "tap PlayBtn", "tap GroupBtn"), "Click_2"));
        // A Click_2 follows within nine seconds without any further tap.
        Assert.Contains("Click_2", Game.Run("wait 9"));
        Assert.Contains("play sound Coin", Game.Run("tap SoloBtn"));
    }

    [Fact]
    public void TweenerPlayersTogglePingPongWaitInHoldModeAndSlavesForwardToTheMaster()
    {
        Game.Start("Toolkit", 1.2f);
        // In play mode, each DoorBtn tap turns the door around. Two taps 0.2 s apart bring it back
        // to x 0 instead of x 1.
        Game.Run("tap DoorBtn", "wait 0.6");
        Assert.Equal(1f, P("Stage/Door").x);
        Game.Run("tap PlayBtn", "tap DoorBtn", "wait 0.2", "tap DoorBtn", "wait 0.4");
        Assert.Equal(0f, P("Stage/Door").x);
        Game.Run("tap DoorBtn", "wait 0.6");
        Assert.Equal(1f, P("Stage/Door").x);

        // Tapping Card2 and then Card3 moves Card1 along with them, because a tap on a slave is
        // forwarded to the master's group.
        Game.Run("tap Card2", "wait 0.6", "tap Card3", "wait 0.5");
        Assert.Equal(6f, P("Stage/Card1").y);
        Assert.Equal(6f, P("Stage/Card3").y);
        Game.Run("tap Card3", "wait 1.1");
        Assert.Equal(7f, P("Stage/Card1").y);
        Assert.Equal(7f, P("Stage/Card2").y);
        // Reset puts the cards and the door back at their start values: Card1 at y 6 and the door
        // at (0, 4).
        Game.Run("tap ResetBtn");
        Assert.Equal(6f, P("Stage/Card1").y);
        Assert.Equal(4f, P("Stage/Door").y);
        Assert.Equal(0f, P("Stage/Door").x);

        // A group with no master plays itself, and in hold mode it waits for its own tweens.
        UITweener[] pair = { Scenes.TPos(new GameObject("Pair1"), Vector3.zero, Vector3.up, 0.5f), Scenes.TPos(new GameObject("Pair2"), Vector3.zero, Vector3.up, 0.5f) };
        // Each pair member plays both tweens and notifies no one. In hold mode, a tap during a
        // running tween is ignored.
        foreach (UITweener t in pair)
        {
            OnClickNGUITweenerPlay p = t.gameObject.AddComponent<OnClickNGUITweenerPlay>();
            p.tweenPosition = pair;
            p.noticeTweeners = new UITweener[0];
            p.holdTweeningMode = true;
        }
        // The second tap on Pair2 comes 0.1 s into a 0.5 s tween and is held off, so Pair1
        // finishes at y 1 rather than reversing.
        Game.Run("tap PlayBtn", "wait 0.1", "tap Pair2", "wait 0.1", "tap Pair2", "wait 0.6");
        Assert.Equal(1f, P("Pair1").y);

        // A destroyed player is no longer told of mode changes.
        Object.Destroy(GameObject.Find("Pair1"));
        Game.Run("wait 0.1");
        // Unity's == reports a destroyed object as null, so this checks that the destroyed player
        // removed its mode-change handler. The wait gives Destroy time to take effect.
        Assert.DoesNotContain(Game.Find<PlayGameModeManager>("PlayGameModeManager").OnChangePlayGameMode.GetInvocationList(), h => h.Target is Object o && o == null);
    }

    [Fact]
    public void MessageAndActivationHelpersReachTheirTargets()
    {
        Game.Start("Toolkit", 1);
        Game.Run("tap ForwardBtn", "wait 0.6");
        Assert.Equal(2f, P("Stage/Lamp").x);
        // BackBtn acts on release, so pressing it alone leaves the lamp at x 2.
        Game.Run("press BackBtn", "wait 0.6");
        Assert.Equal(2f, P("Stage/Lamp").x);
        Game.Run("release BackBtn", "wait 0.6");
        Assert.Equal(0f, P("Stage/Lamp").x);
        Game.Run("tap BackBtn", "wait 0.6");
        // Switching ForwardBtn's trigger to OnPress makes a press alone move the lamp to x 2; the
        // BackBtn tap before it first returns the lamp to 0.
        Game.Find<MyUIButtonMessageFindTarget>("ForwardBtn").trigger = T.OnPress;
        Game.Run("press ForwardBtn", "wait 0.6");
        Assert.Equal(2f, P("Stage/Lamp").x);

        Game.Run("tap FireworksBtn");
        Assert.True(Game.Active("Stage/Fireworks"));
        Game.Run("tap FireworksBtn");
        Assert.False(Game.Active("Stage/Fireworks"));

        TweenPosition shuttle = Game.Find<TweenPosition>("Stage/Shuttle");
        Game.Run("tap ShuttleBtn");
        Assert.False(shuttle.enabled);
        Game.Run("tap ShuttleBtn");
        Assert.True(shuttle.enabled);
        // ShuttleBtn flips the tween's enabled state, but two ShuttleStopBtn taps both leave it
        // disabled.
        Game.Run("tap ShuttleStopBtn", "tap ShuttleStopBtn");
        Assert.False(shuttle.enabled);

        Game.Run("tap AllLightsBtn");
        Assert.Equal("red red", Sprites("Light1", "Light2"));
        Game.Run("tap EachLightBtn", "tap OneLightBtn");
        Assert.Equal("green blue", Sprites("Light1", "Light2"));
        Game.Run("tap CheckBox");
        Assert.Equal("checked checked", Sprites("Light1", "Light2"));
        Assert.Equal("Lights to checked", Game.Text("CheckBox/CommentLbl"));
    }

    [Fact]
    public void SwipeDragAndCameraStayWithinTheirRules()
    {
        Game.Start("Toolkit", 3);
        Game.Run("drag SwipePad 30 5");
        Assert.Equal("Right", Game.Find<UISprite>("SwipePad/Arrow").spriteName);
        // A mostly downward drag reads as Down, and the small 5, 5 drag that follows does not
        // replace it.
        Game.Run("drag SwipePad -3 -40", "drag SwipePad 5 5");
        Assert.Equal("Down", Game.Find<UISprite>("SwipePad/Arrow").spriteName);

        Assert.Equal(new Vector3(-25.5f, 10, -25.5f), P("Stage/Main Camera"));
        // Holding the pointer at the corner (719, 1279) for 3 s carries the camera to (25.5, 10,
        // 15.5), where it stays after the pointer returns to the centre.
        Game.Run("mouse 719 1279", "wait 3", "mouse 360 640");
        Assert.Equal(new Vector3(25.5f, 10, 15.5f), P("Stage/Main Camera"));
        // Forty scroll-ins stop the height between 4.6 and 5, and sixty scroll-outs stop it
        // between 15 and 15.4.
        for (int i = 0; i < 40; i++) Game.Run("scroll 1", "wait 0.02");
        Assert.InRange(P("Stage/Main Camera").y, 4.6f, 5f);
        for (int i = 0; i < 60; i++) Game.Run("scroll -1", "wait 0.02");
        Assert.InRange(P("Stage/Main Camera").y, 15f, 15.4f);

        Game.Run("press Stone", "mouse 360 704", "wait 0.1");
        Assert.Equal(-5.5f, P("Stage/Stone").y, 3);
        // Dragging toward the top stops the stone at y -3. After release, pointer moves no longer
        // carry it.
        Game.Run("mouse 360 1280", "wait 0.1", "release Stone", "mouse 360 100", "wait 0.1");
        Assert.Equal(-3f, P("Stage/Stone").y, 3);
    }

    [Fact]
    public void ScoreBarCountsUpWithStarEffectsAndTimeBarStopsAtItsEnd()
    {
        Game.Start("Toolkit", 1);
        // The UI root scales pixels down to world units, as NGUI's does; the stars are placed in the bar's pixels.
        Game.Find<Transform>("UI Root").localScale = new Vector3(0.5f, 0.5f, 0.5f);
        Game.Run("tap ScoreStartBtn");
        Assert.Equal(-100f, Game.Find<Transform>("ScoreBar/Star1").localPosition.x);
        Assert.Equal(0f, Game.Find<Transform>("ScoreBar/Star2").localPosition.x);
        Game.Run("tap ScoreBtn", "wait 0.25");
        // A quarter second in, the score is still counting between 100 and 200. The trailing space
        // in "300 " is part of the label's final text.
        Assert.InRange(int.Parse(Game.Text("ScoreBar/ScoreLbl")), 100, 200);
        Game.Run("wait 0.5");
        Assert.Equal("300 ", Game.Text("ScoreBar/ScoreLbl"));
        Assert.Equal(0.75f, Game.Find<UIProgressBar>("UI Root/ScoreBar").value, 3);
        // Two StarBtn taps place pooled effects 001 and 002 on Star1 and Star2, and 003 stays
        // unused.
        Game.Run("tap StarBtn", "tap StarBtn");
        Assert.Equal(P("ScoreBar/Star1"), P("EffectsPool/StarEffect001"));
        Assert.Equal(P("ScoreBar/Star2"), P("EffectsPool/StarEffect002"));
        Assert.False(Game.Active("EffectsPool/StarEffect003"));

        Game.Run("tap TimeBtn", "wait 1.55");
        Assert.Equal("1", Game.Text("TimeBar/TimeLbl"));
        Assert.Equal(0.5f, Game.Find<UIProgressBar>("UI Root/TimeBar").value, 1);
        // After 4.55 s the bar has stopped at its end: the label reads 3 and the value is 1.
        Game.Run("wait 3");
        Assert.Equal("3", Game.Text("TimeBar/TimeLbl"));
        Assert.Equal(1f, Game.Find<UIProgressBar>("UI Root/TimeBar").value);
    }

    [Fact]
    public void FlyingItemRefusesASecondFireAndCallsBackWhenItLands()
    {
        Game.Start("Toolkit", 1);
        // The second GemBtn tap comes while the first gem is still flying and is refused, so the
        // amount stays 10 and only one landing is reported.
        Game.Run("tap GemBtn", "wait 0.3", "tap GemBtn");
        Assert.Equal("10", Game.Text("GemFly/AmountLbl"));
        string log = Game.Run("wait 0.25");
        Assert.Equal(1, Count(log, "10 gems landed"));
        Assert.Contains("play sound Coin", log);
        Assert.False(Game.Active("GemFly"));
        Assert.Equal(0, Count(Game.Run("wait 1"), "landed"));
        Game.Run("tap HintBtn", "wait 0.3");
        // At 0.3 s, the hint's y lies between 30% and 50% of the way from HintBtn to HintCounter.
        Assert.InRange(P("HintFly").y, P("HintCounter").y * 0.5f + P("HintBtn").y * 0.5f, P("HintCounter").y * 0.3f + P("HintBtn").y * 0.7f);
        Assert.Contains("1 hint landed", Game.Run("wait 0.3"));
    }

    [Fact]
    public void FireworksRenderQueuesBoundarySavesAndJson()
    {
        Game.Start("Toolkit", 1);
        Game.Run("tap FireworksBtn", "wait 0.1");
        Assert.True(Game.Active("Firework(Clone)"));
        Game.Run("wait 0.5");
        Assert.False(Game.Active("Firework(Clone)"));
        Assert.DoesNotContain("Click_1", Game.Run("tap FireworksBtn", "wait 2"));

        Assert.Contains("sharedMaterial.renderQueue : 3100", Game.Log);
        Assert.Contains("material.renderQueue : 3200", Game.Log);

        Game.Run("tap DropBtn", "wait 0.1");
        Assert.False(Game.Active("EffectsPool/Crate001"));
        Assert.True(Game.Active("EffectsPool/Ball002"));

        // Saves under the coin tag with the scene's password, using the ES2 path parameters, so
        // the tag buttons can find it until DeleteSavesBtn removes the saves.
        ES2.Save(5, "GameData.txt?tag=coin&password=scene-pass");
        string log = Game.Run("tap TagsBtn", "tap CoinTagBtn");
        Assert.Contains("tags [coin]", log);
        Assert.Contains("tag coin exists", log);
        log = Game.Run("tap DeleteSavesBtn", "tap TagsBtn", "tap CoinTagBtn");
        Assert.Contains("tags []", log);
        Assert.Contains("tag coin missing", log);

        // The JSON round trip and the byte round trip both give back the same text.
        log = Game.Run("tap JsonBtn");
        Assert.Contains("json {\"multigameprocessIndex\":2,\"data\":\"hop\"}", log);
        Assert.Contains("bytes {\"multigameprocessIndex\":2,\"data\":\"hop\"}", log);
    }

    [Fact]
    public void EditorCoroutineStepsOnEachEditorUpdateUntilItEnds()
    {
        Game.Start("Toolkit", 0);
        // The first step runs when the button is tapped, and step 2 waits for a later editor
        // update.
        string log = Game.Run("tap EditorBtn", "wait 0.02");
        Assert.Contains("editor step 1", log);
        Assert.DoesNotContain("editor step 2", log);
        log = Game.Run("wait 0.2");
        Assert.Equal(new[] { "2", "3" }, Regex.Matches(log, @"editor step (\d)").Select(m => m.Groups[1].Value));
        // Once the coroutine ends, no handler is left on EditorApplication.update.
        Assert.Null(EditorApplication.update);
    }
}
