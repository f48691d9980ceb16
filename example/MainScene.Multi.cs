// The start's multiplayer part of "Main Scene": the multiplayer menu's cards and buttons, the friend window and its
// row prefab, the other players' prefab with its follow label, and the distance display of a race.
using PathologicalGames;
using UnityEngine;
using static Scenes;

public static partial class MainScene
{
    /// <summary>
    /// Reads multi, multiMenu, uiRoot, playUI and defaultPool, which Build sets before calling this
    /// last.
    /// </summary>
    static void BuildMulti()
    {
        // A participant's card, spawned from pool Default into the menu's grid.
        GameObject card = Host.NewPrefab("ParticipantCard");
        PartispiantInfoWindow w = Add<PartispiantInfoWindow>(card);
        w.avatar = Add<UITexture>(Obj("Avatar", card, 0, 120));
        // A 64×64 texture named default_avatar stands as the card's fallback avatar.
        w.defaultTexture = new Texture2D(64, 64) { name = "default_avatar" };
        w.nameLabel = Label("NameLbl", card, "", 0, 60);
        w.statusLabel = Label("WinPointLbl", card, "0", 0, 20);
        w.characterSpanwPos = Obj("CharacterPos", card, 0, -80).transform;
        w.readyCheckMark = Off(Sprite("ReadyMark", card, "ready", 60, 120).gameObject);
        w.rankingSprite = Sprite("Ranking", card, "rankingNum1", -60, 120);
        // The ranking sprite scales from 0.01 to full size in 0.3 s.
        w.rankingTween = TScale(Off(w.rankingSprite.gameObject), Small, One, 0.3f);
        GameObject plus = Off(Obj("WinPointAdd", card, 60, 20));
        w.winPintLbl = Label("AddLbl", plus, "");
        // The win-point label moves up 40 units, from y 20 to y 60, in 0.5 s.
        w.windPointTween = TPos(plus, V3(60, 20, 0), V3(60, 60, 0), 0.5f);
        // The card is kept as a prefab transform. The grid lays cards out 160 units apart
        // horizontally, starting at x -240 of the multiplayer menu.
        multi.partisipantInfoPref = card.transform;
        multi.partisipantGrid = Add<UIGrid>(Obj("Participants", multiMenu, -240, 300));
        multi.partisipantGrid.cellWidth = 160;

        // The other players' heroes (pool Default) with the name and distance label over them.
        GameObject other = Host.NewPrefab("OtherPlayer");
        OtherPlayerController oc = Add<OtherPlayerController>(other);
        oc.ownTrans = other.transform;
        // Other players get the same 0.15 s hop as the hero. The out arguments write the two
        // tweens straight into the controller's fields.
        Hop(other, 0.15f, out oc.moveXZTween, out oc.moveYTween);
        GameObject follow = Host.NewPrefab("FollowLbl");
        OtherPlayerFollowLbl fl = Add<OtherPlayerFollowLbl>(follow);
        fl.camConstrain = Add<WorldTo2DCameraConstraint>(follow);
        fl.nameLbl = Label("NameLbl", follow, "", 0, 40);
        fl.distanceLbl = Label("DistanceLbl", follow, "0");
        // The follow label is a prefab of its own. The other-player prefab only keeps a reference
        // to it.
        oc.followLblPref = follow.transform;
        multi.otherPlayerPref = other.transform;

        // The distance display of a race: a slot per other player with name, distance and death mark.
        PartisipantDistanceDisplay pd = Add<PartisipantDistanceDisplay>(Obj("DistanceDisplay", playUI, 250, 300));
        GameObject root = Off(Obj("Root", pd.gameObject));
        // The five arrays are parallel: index i in each belongs to slot i. Slots stand 60 units
        // apart: y 0, -60, -120.
        GameObject[] slots = new GameObject[3], marks = new GameObject[3];
        UILabel[] names = new UILabel[3], dists = new UILabel[3];
        UITweener[] tweens = new UITweener[3];
        for (int i = 0; i < 3; i++)
        {
            slots[i] = Off(Obj("Slot" + i, root, 0, -60 * i));
            names[i] = Label("NameLbl", slots[i], "", -80, 0);
            dists[i] = Label("DistanceLbl", slots[i], "0", 40, 0);
            // Each distance label pulses from 1.3 times its size back to normal in 0.2 s.
            tweens[i] = TScale(dists[i].gameObject, V3(1.3f, 1.3f, 1), One, 0.2f);
            marks[i] = Off(Sprite("DeathMark", slots[i], "death", 100, 0).gameObject);
        }
        // The display's members are handed to Set by name as strings. All five arrays have three
        // entries in slot order.
        Set(pd, "lblGos", slots);
        Set(pd, "otherPlayerNameLbl", names);
        Set(pd, "distanceLbl", dists);
        Set(pd, "lblTweens", tweens);
        Set(pd, "deathMark", marks);
        Set(pd, "rootGo", root);
        multi.pdDisplay = pd;

        // The friend window: Load Friends, check-all, a row per friend, Invite.
        GoogleFriendListManager fm = Add<GoogleFriendListManager>(Obj("GoogleFriendListManager"));
        GameObject win = Off(Obj("FriendWindow", uiRoot));
        fm.windowRoot = win;
        // The friend window pops from 0.01 to full scale in 0.25 s and reports the end to the
        // manager.
        fm.windowTweener = TScale(win, Small, One, 0.25f, fm.OnWindowTweenFinish);
        // Friend rows come from the Default pool, the same pool that holds the other shared
        // prefabs.
        fm.friendInfoItemPool = defaultPool;
        fm.friendListScrollViewPanelGo = Off(Obj("ScrollView", win));
        fm.frinedListGrid = Add<UIGrid>(Obj("Grid", fm.friendListScrollViewPanelGo, 0, 250));
        // Rows stack vertically, 100 units apart, starting at y 250 of the scroll view.
        fm.frinedListGrid.arrangement = UIGrid.Arrangement.Vertical;
        fm.frinedListGrid.cellHeight = 100;
        fm.defaultProfileIcon = new Texture2D(64, 64) { name = "default_icon" };
        fm.mGameManager = multi;
        GameObject all = Button("CheckAllBtn", win, -200, 400, fm.SetAllCheckBox);
        // The check-all button carries both an On and an Off sprite as children.
        fm.checkAllSpriteOn = Sprite("On", all, "check_on").gameObject;
        fm.checkAllSpriteOff = Off(Sprite("Off", all, "check_off").gameObject);
        Button("LoadFriendsBtn", win, 0, 400, fm.LoadFriendsBtn);
        Button("InviteBtn", win, 0, -450, fm.InviteFriendBtn);
        Button("FriendCloseBtn", win, 250, 500, fm.CloseWindow);
        GameObject row = Host.NewPrefab("FriendRow");
        FriendInfoItem fi = Add<FriendInfoItem>(row);
        fi.profileTexture = Add<UITexture>(Obj("Picture", row, -200, 0));
        GameObject box = Obj("CheckBox", row, 100, 0);
        // The row's check box gets a UIToggle and a name label on the same object, so the toggle
        // and the caption move together.
        fi.checkBox = Add<InteractiveCheckBox>(box);
        fi.checkBox.uitoggle = Add<UIToggle>(box);
        fi.checkBox.commentLbl = Label("NameLbl", box, "", 60, 0);
        fm.friendInfoItemPref = row.transform;

        // These two buttons go on the multiplayer menu, one opening the friend window and one
        // reporting ready to MultigameManager.
        Button("FriendsBtn", multiMenu, -150, -400, fm.OpenWindow);
        Button("ReadyBtn", multiMenu, 150, -400, multi.ClickedReadyBtn);
    }
}
