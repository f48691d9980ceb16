// The multiplayer race, with the room's other side played through the start's join/say/invite commands.
using System.Linq;
using UnityEngine;
using Xunit;

public class MultiTests
{
    /// <summary>
    /// Anything written after the Ana prefix arrives as a room message from participant
    /// p_friend_ana.
    /// </summary>
    const string Menu = "UI Root/MultiMenu/", Ana = "say p_friend_ana ";

    /// <summary>
    /// Connects the play services through the leaderboard button, as the leaderboard test does,
    /// before any room is made.
    /// </summary>
    static void SignIn() { Game.Start(); Game.Run("tap UI Root/MenuUI/LeaderboardBtn", "wait 0.5"); }

    // Me and Ana in a room, Ana's data received (win points 2, character 1).
    static void Room(bool playedBefore = false)
    {
        SignIn();
        if (playedBefore)
        {
            // A run with no taps, ended back at the menu, so this launch has played once before it
            // joins.
            Game.Play();
            Game.Run("wait 7.5", "tap UI Root/ResultWindow/ToMenuBtn", "wait 3");
        }
        // The invite makes the room, and the JSON gives Ana's name, id, win points 2 and character
        // 1; the keys are spelled as the game reads them.
        Game.Run("invite friend_ana", "wait 0.5",
            Ana + "PartisipantsData {\"myName\":\"Ana\",\"playerId\":\"friend_ana\",\"winPoint\":2,\"characterIndex\":1}");
    }

    /// <summary>
    /// Ana is ready first, so my tap completes the room, and 4.5 seconds cover the one second
    /// before the countdown plus its 3.5.
    /// </summary>
    static string Race() { return Game.Run(Ana + "Ready {\"isReady\":true}", "tap " + Menu + "ReadyBtn", "wait 4.5"); }

    static PartispiantInfoWindow Card(string name)
    {
        // Single fails the test when no card, or more than one card, carries the name.
        return Object.FindObjectsOfType<PartispiantInfoWindow>().Single(c => c.nameLabel.text == name);
    }

    static string Course()
    {
        // Tiles are ordered by column, then row, so two launches give the same string whenever
        // their courses match, whatever order the objects are found in.
        return string.Join(",", Object.FindObjectsOfType<GroundTile>().OrderBy(t => t.columIndex_X).ThenBy(t => t.rowInndex_Z)
            .Select(t => t.tileType + "/" + t.itemType));
    }

    [Fact]
    public void MultiButtonOpensTheMenuAndEscapeOrCloseLeavesTheRoom()
    {
        SignIn();
        Game.Run("tap UI Root/MenuUI/MultiBtn", "wait 0.5");
        Assert.True(Game.Active(Menu + "ReadyBtn"));
        Game.Run("key Escape", "wait 0.5");
        Assert.False(Game.Active("UI Root/MultiMenu"));

        Game.Run("tap UI Root/MenuUI/MultiBtn", "wait 0.5", "invite friend_ana", "wait 0.5");
        // The grid holds two cards: mine and Ana's.
        Assert.Equal(2, Game.Find<UIGrid>(Menu + "Participants").GetChildList().Count);
        Assert.Contains("leave room room_", Game.Run("tap " + Menu + "MultiCloseBtn", "wait 0.5"));
        Assert.False(Game.Active("UI Root/MultiMenu"));
        Assert.Empty(Object.FindObjectsOfType<PartispiantInfoWindow>());
    }

    [Fact]
    public void FriendListLoadsChecksAndInvitesTheCheckedFriends()
    {
        SignIn();
        Game.Run("tap UI Root/MenuUI/MultiBtn", "wait 0.5", "tap " + Menu + "FriendsBtn", "wait 0.5",
            "tap UI Root/FriendWindow/LoadFriendsBtn", "wait 0.1");
        FriendInfoItem[] rows = Object.FindObjectsOfType<FriendInfoItem>();
        Assert.Equal("Ana,Bo,Chen,Dana", string.Join(",", rows.Select(r => r.checkBox.commentLbl.text)));
        // Ana has her own icon, and Bo, with none, gets the default icon.
        Assert.Equal("icon_friend_ana,default_icon", rows[0].profileTexture.mainTexture.name + "," + rows[1].profileTexture.mainTexture.name);
        Assert.All(rows, r => Assert.True(r.checkBox.uitoggle.value));

        // With every row checked, CheckAll clears them all.
        Game.Run("tap UI Root/FriendWindow/CheckAllBtn");
        Assert.All(rows, r => Assert.False(r.checkBox.uitoggle.value));
        // Row 2 is tapped twice and ends unchecked, so only Ana stays checked, and the search
        // below is for one opponent inviting only friend_ana.
        Game.Run("tap Grid/" + rows[0].name + "/CheckBox", "tap Grid/" + rows[2].name + "/CheckBox", "tap Grid/" + rows[2].name + "/CheckBox");
        string log = Game.Run("tap UI Root/FriendWindow/InviteBtn", "wait 0.5");
        Assert.False(Game.Active("UI Root/FriendWindow"));
        // Carriage returns are dropped so that the newline matches on any platform.
        Assert.Contains("find match (1-1) inviting friend_ana\n", log.Replace("\r", ""));

        Game.Run("tap " + Menu + "FriendsBtn", "wait 0.5", "tap UI Root/FriendWindow/CheckAllBtn", "tap UI Root/FriendWindow/CheckAllBtn");
        // After the checks are toggled twice, inviting starts no match search and does not leave
        // the current room.
        log = Game.Run("tap UI Root/FriendWindow/InviteBtn", "wait 0.5");
        Assert.DoesNotContain("find match", log);
        Assert.DoesNotContain("leave room", log);
    }

    [Fact]
    public void RoomShowsCardsFollowsReadyAndStartsTheSameCourseOnEveryDevice()
    {
        Room();
        PartispiantInfoWindow ana = Card("Ana"), me = Card("Me");
        // The first six letters of the spawned model's name give the character: Ana's index 1
        // shows Runner, and her status shows her 2 win points.
        Assert.Equal("icon_friend_ana 2 Runner", ana.avatar.mainTexture.name + " " + ana.statusLabel.text + " " + ana.characterSpanwPos.GetChild(0).name.Substring(0, 6));
        Assert.Equal("icon_me 0 Hopper", me.avatar.mainTexture.name + " " + me.statusLabel.text + " " + me.characterSpanwPos.GetChild(0).name.Substring(0, 6));
        // A card with its own avatar keeps it when its participant id is set.
        me.SetPartisipantId(me.GetData().partisipantId);
        Assert.Equal("icon_me", me.avatar.mainTexture.name);
        Game.Run(Ana + "Ready {\"isReady\":true}");
        Assert.True(ana.readyCheckMark.activeSelf);
        // Ana turns unready before my tap, so only my mark shows and no countdown starts.
        Game.Run(Ana + "Ready {\"isReady\":false}", "tap " + Menu + "ReadyBtn");
        Assert.False(ana.readyCheckMark.activeSelf);
        Assert.True(me.readyCheckMark.activeSelf);
        Assert.False(Game.Active("UI Root/StartCountdown"));

        // Once both are ready the countdown shows within a second, and the race starts 3.5 seconds
        // later.
        Game.Run(Ana + "Ready {\"isReady\":true}", "wait 1");
        Assert.True(Game.Active("UI Root/StartCountdown"));
        Game.Run("wait 3.5");
        Assert.True(Game.Active("UI Root/TapPanel"));
        Assert.Single(Object.FindObjectsOfType<OtherPlayerController>());
        string course = Course();

        // Another device, which played a run before joining the same room.
        Room(true);
        Race();
        Assert.Equal(course, Course());
    }

    [Fact]
    public void RaceSendsEachHopAndMovesShowsAndMarksTheOtherPlayer()
    {
        Room();
        Race();
        // Each .{3} spans the characters between a key and its value: a right tap sends jump
        // direction 1 and distance 1 with process index 2.
        Assert.Matches("send to all: .*\"multigameprocessIndex\":2.*jumpDir.{3}1.*isAlive.{3}true.*distance.{3}1", Game.Run("tap UI Root/TapPanel/TapRight", "wait 0.3"));
        Game.Run("tap UI Root/PlayUI/PauseBtn", "wait 0.5", "tap UI Root/PauseMenu/RestartBtn", "wait 0.3");
        Assert.Equal("1 / 0", Game.Text("UI Root/PlayUI/DistanceLbl"));

        Game.Run(Ana + "GameData {\"jumpDir\":0,\"position\":{\"x\":3,\"y\":1,\"z\":3},\"isAlive\":true,\"distance\":4}", "wait 0.5");
        OtherPlayerController other = Object.FindObjectOfType<OtherPlayerController>();
        // Ana's message puts her at (3, 1, 3) with jump direction 0, and half a second later she
        // stands one tile further along z, at (3, 1, 4).
        Assert.Equal(new Vector3(3, 1, 4), other.transform.position);
        OtherPlayerFollowLbl lbl = Object.FindObjectOfType<OtherPlayerFollowLbl>();
        Assert.Equal("Ana 4", lbl.nameLbl.text + " " + lbl.distanceLbl.text);
        Assert.Equal("Ana", Game.Text("DistanceDisplay/Root/Slot0/NameLbl"));
        Assert.Equal("4", Game.Text("DistanceDisplay/Root/Slot0/DistanceLbl"));
        Assert.False(Game.Active("Slot0/DeathMark"));

        Game.Run(Ana + "PlayerDie {\"jumpDir\":3,\"isAlive\":false,\"distance\":4}");
        Assert.True(Game.Active("Slot0/DeathMark"));
        // A death message leaves her where she was.
        Assert.Equal(new Vector3(3, 1, 4), other.transform.position);
    }

    [Fact]
    public void WhenAllAreOutTheCardsRankTheWinnerGainsAndClapsAndTheNextRaceTakesTheNextCourse()
    {
        Room();
        Race();
        string course = Course();
        // Ana is out at distance 5, and eight seconds without taps end my run too.
        Game.Run(Ana + "PlayerDie {\"jumpDir\":3,\"isAlive\":false,\"distance\":5}", "wait 8");
        Assert.Contains("\"multigameprocessIndex\":3", Game.Run("tap UI Root/ResultWindow/ToMenuBtn", "wait 3"));
        PartispiantInfoWindow ana = Card("Ana"), me = Card("Me");
        // Ana ranks first and me second, and her win points go from 2 to 3, shown as +1.
        Assert.Equal("rankingNum1 rankingNum2", ana.rankingSprite.spriteName + " " + me.rankingSprite.spriteName);
        Assert.Equal("3 +1", ana.statusLabel.text + " " + ana.winPintLbl.text);
        Assert.Equal("0", me.statusLabel.text);
        Assert.Empty(Object.FindObjectsOfType<OtherPlayerController>());

        Race();
        // The next race takes a different course, and Ana's distance slot starts again at 0.
        Assert.NotEqual(course, Course());
        Assert.Equal("0", Game.Text("DistanceDisplay/Root/Slot0/DistanceLbl"));

        // Leaving through the pause menu counts as out, too.
        Game.Run(Ana + "PlayerDie {\"jumpDir\":3,\"isAlive\":false,\"distance\":0}");
        Assert.Contains("\"multigameprocessIndex\":3", Game.Run("tap UI Root/PlayUI/PauseBtn", "wait 0.5", "tap UI Root/PauseMenu/ToMenuBtn", "wait 3"));
        Assert.Equal(1, me.ranking);

        // My win point is my multiplayer score: the menu and the board show it, and the next room's card starts from it.
        Assert.Equal("1", Game.Text("UI Root/MenuUI/MultiScoreLbl"));
        Assert.Contains("SubmitScoreById(leaderboard_multi, 1)", Game.Log);
        Game.Run("invite friend_ana", "wait 0.5");
        Assert.Equal("1", Card("Me").statusLabel.text);
    }

    [Fact]
    public void InvitationMovesToTheMultiplayerMenuAndJoinsTheRoom()
    {
        SignIn();
        Game.Run("tap UI Root/MenuUI/PlayBtn", "wait 1");
        // An invitation that arrives during a single run is accepted within three seconds and
        // moves the game to the multiplayer menu.
        Assert.Contains("accept invitation inv_", Game.Run("invite friend_chen", "wait 3"));
        Assert.True(Game.Active(Menu + "ReadyBtn"));
        Game.Run("join friend_bo");
        // Cards are listed in joining order: me, then Chen from the invitation, then Bo.
        Assert.Equal("Me,Chen,Bo", string.Join(",", Game.Find<UIGrid>(Menu + "Participants").GetChildList().Select(t => t.GetComponent<PartispiantInfoWindow>().nameLabel.text)));
    }
}
