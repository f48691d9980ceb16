/*
 * Room events from GooglePlayRTM drive the flow. OnRoomUpdated gives each joined participant a
 * pooled card and broadcasts the local card's data, and OnDataRecieved routes each incoming
 * package by its process index. ClickedReadyBtn, SendMyGameData and PlayerDie send the matching
 * messages from this device. CheckAllReady starts a race once two or more cards are all ready,
 * seeding the tile course, and OnStartSequenceFinish then spawns a pooled hero for each other
 * participant. SetOut records who has left the race and, once everyone has, ranks them and
 * despawns the heroes. ClickedLeaveRoomBtn resets all of this shared state, and SetManualMatch and
 * OnInvitationReceived both call it before joining.
 */
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;
using SA.Common.Pattern;
using LitJson;

// Runs the multiplayer race through the real-time room: a card per participant, readiness, the
// shared course, the other players' heroes and the ranking once everyone is out. Every message is
// a DataTrans whose multigameprocessIndex says what its JSON data holds.
public class MultigameManager : Singleton<MultigameManager>
{
    /// <summary>
    /// Send writes each member's int value into multigameprocessIndex and OnDataRecieved casts it
    /// back, so the members must keep the same order on every device.
    /// </summary>
    public enum MultiGameProcess
    {
        /// <summary>
        /// Carries the sender's card data; the receiver replaces its partisipantId with the
        /// package's sender id.
        /// </summary>
        PartisipantsData,
        /// <summary>
        /// Carries a ReadyData holding the sender's new ready flag.
        /// </summary>
        Ready,
        GameData,
        /// <summary>
        /// Carries a MultiGameData whose isAlive the receiver forces to false.
        /// </summary>
        PlayerDie
    }

    public Transform partisipantInfoPref;
    public UIGrid partisipantGrid;
    public Transform otherPlayerPref;
    public PartisipantDistanceDisplay pdDisplay;

    /// <summary>
    /// Pool named after MyPoolList.Default and resolved in Start; cards and heroes are spawned from
    /// it and despawned back under sPoolTrans.
    /// </summary>
    SpawnPool sPool;
    Transform sPoolTrans;
    GroundTileManager gtManager;

    /// <summary>
    /// One card per joined participant, including the local one; CheckAllReady and SetOut compare
    /// against its Count.
    /// </summary>
    List<PartispiantInfoWindow> lPartisipant = new List<PartispiantInfoWindow>();
    /// <summary>
    /// Heroes of the other participants, keyed by participant id. Only OnStartSequenceFinish fills
    /// it, so GameData that arrives before then only updates a card's distance.
    /// </summary>
    Dictionary<string, OtherPlayerController> dOtherPlayer = new Dictionary<string, OtherPlayerController>();
    /// <summary>
    /// Ids that are out of the current race; SetOut ignores an id already listed, so a repeated die
    /// message counts once.
    /// </summary>
    List<string> lOutPartisipantId = new List<string>();
    /// <summary>
    /// The local participant's card: null until OnRoomUpdated sees the local player joined, and
    /// null again after leaving the room.
    /// </summary>
    PartispiantInfoWindow myInfo;

    /// <summary>
    /// While false, Send sends nothing.
    /// </summary>
    bool isInRoom;
    /// <summary>
    /// True from the moment CheckAllReady starts a race until SetOut ranks it or the room is left;
    /// while set, ready clicks and invitations are ignored.
    /// </summary>
    bool isPlaying;
    /// <summary>
    /// Races started in this room: at 0 the next start seeds the tiles from the ids, at any other
    /// value it advances the seed.
    /// </summary>
    int raceCount;

    /// <summary>
    /// The pool and the tile manager are cached before the room handlers are subscribed, because
    /// the handlers use them.
    /// </summary>
    void Start()
    {
        sPool = PoolManager.Pools[MyPoolList.Default.ToString()];
        sPoolTrans = sPool.transform;
        gtManager = Singleton<GroundTileManager>.Instance;

        // Vector3 has properties that LitJson would follow forever, so only x, y and z are written.
        JsonMapper.RegisterExporter<Vector3>((v, w) =>
        {
            w.WriteObjectStart();
            w.WritePropertyName("x"); w.Write(v.x);
            w.WritePropertyName("y"); w.Write(v.y);
            w.WritePropertyName("z"); w.Write(v.z);
            w.WriteObjectEnd();
        });

        GooglePlayRTM.ActionRoomUpdated += OnRoomUpdated;
        GooglePlayRTM.ActionDataRecieved += OnDataRecieved;
        GooglePlayRTM.ActionInvitationReceived += OnInvitationReceived;
    }

    /// <summary>
    /// Removes the same three handlers, so the static GooglePlayRTM events keep no reference to a
    /// destroyed manager.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();
        GooglePlayRTM.ActionRoomUpdated -= OnRoomUpdated;
        GooglePlayRTM.ActionDataRecieved -= OnDataRecieved;
        GooglePlayRTM.ActionInvitationReceived -= OnInvitationReceived;
    }

    /// <summary>
    /// Leaves any current room first, then requests a match for exactly the chosen players.
    /// isInRoom is set at once, but OnRoomUpdated still waits for an active room.
    /// </summary>
    public void SetManualMatch(GooglePlayerTemplate[] players)
    {
        ClickedLeaveRoomBtn();

        string[] pIds = new string[players.Length];
        for (int i = 0; i < players.Length; i++)
        {
            pIds[i] = players[i].playerId;
        }
        Singleton<GooglePlayRTM>.Instance.FindMatch(pIds.Length, pIds.Length, pIds);
        isInRoom = true;
    }

    /// <summary>
    /// Flips the local ready flag and tells the room, then checks readiness here as well, so a
    /// device whose own press is the last one starts its race.
    /// </summary>
    public void ClickedReadyBtn()
    {
        if (myInfo == null || isPlaying)
            return;

        myInfo.isImReady = !myInfo.isImReady;

        ReadyData rData = new ReadyData();
        rData.partisipantId = myInfo.GetData().partisipantId;
        rData.isReady = myInfo.isImReady;
        Send(MultiGameProcess.Ready, rData);

        CheckAllReady();
    }

    /// <summary>
    /// Only during a race. The distance is also stored on the local card so that the card shows it.
    /// </summary>
    public void SendMyGameData(MultiGameData mData)
    {
        if (!isPlaying)
            return;

        myInfo.distance = mData.distance;
        Send(MultiGameProcess.GameData, mData);
    }

    /// <summary>
    /// The isAlive guard makes this run once per race, because SetOut below clears isAlive. The
    /// message carries UIManager's current distance and jumpDir Down.
    /// </summary>
    public void PlayerDie()
    {
        if (!isPlaying || !myInfo.isAlive)
            return;

        MultiGameData mData = new MultiGameData();
        mData.jumpDir = MyCharacterDirection.Down;
        mData.isAlive = false;
        mData.distance = Singleton<UIManager>.Instance.curdistance;
        Send(MultiGameProcess.PlayerDie, mData);

        SetOut(myInfo, mData.distance);
    }

    /// <summary>
    /// Spawns one hero at the course's initial position for every card except the local one, keyed
    /// by the controller's partisipantId as read after SetDetail.
    /// </summary>
    public void OnStartSequenceFinish()
    {
        pdDisplay.SetActivteDisplay(true);

        for (int i = 0; i < lPartisipant.Count; i++)
        {
            if (lPartisipant[i] == myInfo)
                continue;

            Transform t = sPool.Spawn(otherPlayerPref);
            t.position = gtManager.GetInitalPos();
            OtherPlayerController opc = t.GetComponent<OtherPlayerController>();
            opc.SetDetail(lPartisipant[i], pdDisplay);
            dOtherPlayer[opc.partisipantId] = opc;
        }
    }

    /// <summary>
    /// The Google Play room is left only when isInRoom is set, but everything else is reset in
    /// every case, so this also serves as the reset before a new match.
    /// </summary>
    public void ClickedLeaveRoomBtn()
    {
        if (isInRoom)
        {
            Singleton<GooglePlayRTM>.Instance.LeaveRoom();
        }
        isInRoom = false;
        isPlaying = false;
        raceCount = 0;

        DespawnOtherPlayers();
        for (int i = 0; i < lPartisipant.Count; i++)
        {
            sPool.Despawn(lPartisipant[i].transform, sPoolTrans);
        }
        lPartisipant.Clear();
        lOutPartisipantId.Clear();
        myInfo = null;
    }

    /// <summary>
    /// Serializes obj to JSON, wraps that string in a DataTrans tagged with the process index, and
    /// sends the encoded DataTrans reliably to every participant.
    /// </summary>
    void Send(MultiGameProcess process, object obj)
    {
        if (!isInRoom)
            return;

        DataTrans dTrans = new DataTrans();
        dTrans.multigameprocessIndex = (int)process;
        dTrans.data = JsonSupport.ToJson(obj);
        Singleton<GooglePlayRTM>.Instance.SendDataToAll(JsonSupport.GetByteFromObject(dTrans), GP_RTM_PackageType.RELIABLE);
    }

    /// <summary>
    /// Linear search by participant id. It returns null when no card matches, which makes
    /// OnDataRecieved drop the package and OnRoomUpdated create a card.
    /// </summary>
    PartispiantInfoWindow GetPartisipantInfo(string partisipantId)
    {
        for (int i = 0; i < lPartisipant.Count; i++)
        {
            if (lPartisipant[i].GetData().partisipantId == partisipantId)
            {
                return lPartisipant[i];
            }
        }
        return null;
    }

    // Once the room is connected, each participant without a card gets one, and the local data goes
    // to the room again so that newcomers learn it.
    void OnRoomUpdated(GP_RTM_Room room)
    {
        if (!isInRoom || room.status != GP_RTM_RoomStatus.ROOM_STATUS_ACTIVE)
            return;

        GooglePlayerTemplate me = Singleton<GooglePlayManager>.Instance.player;
        bool isAdded = false;
        for (int i = 0; i < room.participants.Count; i++)
        {
            GP_Participant gp = room.participants[i];
            // Skips participants who have not joined and those that already have a card, so
            // repeated room updates add each card only once.
            if (gp.status != GP_RTM_ParticipantStatus.STATUS_JOINED || GetPartisipantInfo(gp.id) != null)
                continue;

            Transform t = sPool.Spawn(partisipantInfoPref);
            partisipantGrid.AddChild(t, false);
            t.localScale = Vector3.one;
            PartispiantInfoWindow pInfo = t.GetComponent<PartispiantInfoWindow>();

            if (gp.playerId == me.playerId)
            {
                myInfo = pInfo;
                pInfo.SetMyData(me, Singleton<ScoreRankingManager>.Instance.GetHighScore(GameMode.MultiMode));
                // Set after SetMyData so that the local card carries the room participant id.
                // Other devices give this player's card the same id, and the seed sort in
                // CheckAllReady depends on that.
                pInfo.GetData().partisipantId = gp.id;
                pInfo.SetMyCharacterIndex(Singleton<PlayerShopManager>.Instance.selectedCharacterIndex);
            }
            else
            {
                // Other cards get only their id here; the rest of their data arrives in their
                // PartisipantsData message.
                pInfo.SetPartisipantId(gp.id);
            }
            lPartisipant.Add(pInfo);
            isAdded = true;
        }
        partisipantGrid.Reposition();

        // The local data is sent again whenever a card was added, so that a participant who joins
        // late also receives it.
        if (isAdded)
        {
            Send(MultiGameProcess.PartisipantsData, myInfo.GetData());
        }
    }

    void OnDataRecieved(GP_RTM_Network_Package package)
    {
        // A package from a sender that has no card is dropped before it is parsed.
        PartispiantInfoWindow pInfo = GetPartisipantInfo(package.participantId);
        if (pInfo == null)
            return;

        DataTrans dTrans = JsonMapper.ToObject<DataTrans>(JsonSupport.GetStringFromByte(package.buffer));
        switch ((MultiGameProcess)dTrans.multigameprocessIndex)
        {
            case MultiGameProcess.PartisipantsData:
                PartisipantsData pData = JsonMapper.ToObject<PartisipantsData>(dTrans.data);
                // The payload's id is replaced by the package's sender id.
                pData.partisipantId = package.participantId;
                pInfo.SetPartisipantsData(pData);
                CheckAllReady();
                break;

            case MultiGameProcess.Ready:
                pInfo.isImReady = JsonMapper.ToObject<ReadyData>(dTrans.data).isReady;
                // CheckAllReady runs after every card or ready update, so whichever device learns
                // of the last ready starts its race.
                CheckAllReady();
                break;

            case MultiGameProcess.GameData:
                MultiGameData mData = JsonMapper.ToObject<MultiGameData>(dTrans.data);
                // Until OnStartSequenceFinish spawns the heroes, only the card's distance changes.
                if (dOtherPlayer.ContainsKey(package.participantId))
                {
                    dOtherPlayer[package.participantId].SetData(mData);
                }
                else
                {
                    pInfo.distance = mData.distance;
                }
                break;

            case MultiGameProcess.PlayerDie:
                MultiGameData dData = JsonMapper.ToObject<MultiGameData>(dTrans.data);
                // isAlive is forced to false whatever the payload holds.
                dData.isAlive = false;
                if (dOtherPlayer.ContainsKey(package.participantId))
                {
                    dOtherPlayer[package.participantId].SetData(dData);
                }
                SetOut(pInfo, dData.distance);
                break;
        }
    }

    /// <summary>
    /// Ignored during a race; otherwise it leaves any room, accepts the invitation and opens the
    /// multiplayer menu.
    /// </summary>
    void OnInvitationReceived(GP_Invite invite)
    {
        if (isPlaying)
            return;

        ClickedLeaveRoomBtn();
        Singleton<GooglePlayRTM>.Instance.AcceptInvitation(invite.id);
        isInRoom = true;

        Singleton<UIManager>.Instance.SetMultiMenu();
    }

    void CheckAllReady()
    {
        // Needs at least two cards, all of them ready; with cards ready, ready, not ready, the
        // loop returns at the third.
        if (isPlaying || lPartisipant.Count < 2)
            return;

        for (int i = 0; i < lPartisipant.Count; i++)
        {
            if (!lPartisipant[i].isImReady)
                return;
        }

        // The first race is seeded from the sorted ids, so every device builds the same tiles. A
        // rematch moves the start of that seed table on by one, right before its tiles are built.
        if (raceCount == 0)
        {
            List<string> lIds = new List<string>();
            for (int i = 0; i < lPartisipant.Count; i++)
            {
                lIds.Add(lPartisipant[i].GetData().partisipantId);
            }
            // An ordinal sort gives the same order on every device whatever the culture: ids b, A,
            // a become A, a, b.
            lIds.Sort(string.CompareOrdinal);
            gtManager.SetRandomSeedValue(lIds.ToArray());
        }
        else
        {
            gtManager.SetNextRandomIndex();
        }

        // isPlaying is set before the start sequence, so a second all-ready check cannot start
        // another race.
        isPlaying = true;
        raceCount++;
        lOutPartisipantId.Clear();
        for (int i = 0; i < lPartisipant.Count; i++)
        {
            // Ready flags go back to false, so the next race needs everyone to press ready again.
            lPartisipant[i].isImReady = false;
            lPartisipant[i].isAlive = true;
            lPartisipant[i].distance = 0;
            lPartisipant[i].ranking = 0;
            lPartisipant[i].windPointTween.gameObject.SetActive(false);
        }

        Singleton<UIManager>.Instance.MultiPlayStartSequence();
    }

    void SetOut(PartispiantInfoWindow pInfo, int distance)
    {
        // Ignored outside a race and for an id that is already out.
        if (!isPlaying || lOutPartisipantId.Contains(pInfo.GetData().partisipantId))
            return;

        pInfo.isAlive = false;
        pInfo.distance = distance;
        lOutPartisipantId.Add(pInfo.GetData().partisipantId);

        // Ranking waits until the out list holds as many ids as there are cards.
        if (lOutPartisipantId.Count < lPartisipant.Count)
            return;

        // Everyone is out: rank by distance, equal distances sharing a rank; every first gains the
        // win point.
        List<PartispiantInfoWindow> lRank = new List<PartispiantInfoWindow>(lPartisipant);
        // Sorts by distance, largest first.
        lRank.Sort((a, b) => b.distance.CompareTo(a.distance));
        for (int i = 0; i < lRank.Count; i++)
        {
            // Distances 50, 50, 30 give ranks 1, 1, 3: a tie copies the previous rank, and the
            // next card takes its position i + 1.
            lRank[i].ranking = (i > 0 && lRank[i].distance == lRank[i - 1].distance) ? lRank[i - 1].ranking : i + 1;
            if (lRank[i].ranking == 1)
            {
                // Each card ranked 1 gains a point, so a tie at the top rewards all of the tied
                // cards.
                lRank[i].AddWindPoint(1);
                if (lRank[i] == myInfo)
                {
                    // The local player's win point total is stored as the high score.
                    Singleton<ScoreRankingManager>.Instance.SetHighScore(myInfo.winPoint);
                }
            }
        }

        // The race ends here. Because raceCount is now above 0, the next all-ready start advances
        // the seed.
        isPlaying = false;
        DespawnOtherPlayers();
    }

    /// <summary>
    /// Returns every hero to the pool and empties the map, so later GameData only updates card
    /// distances.
    /// </summary>
    void DespawnOtherPlayers()
    {
        foreach (OtherPlayerController opc in dOtherPlayer.Values)
        {
            sPool.Despawn(opc.transform, sPoolTrans);
        }
        dOtherPlayer.Clear();
    }
}
