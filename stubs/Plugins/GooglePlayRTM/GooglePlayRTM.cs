// Stand-in for the Google Play real-time multiplayer room: one room at a time, sends are printed; the other side (joins, messages, invitations) comes only from the host's static calls.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using SA.Common.Pattern;

// A participant's id is "p_" + its player id. A new room (FindMatch or AcceptInvitation) holds the
// local player and the invited players (or the inviter); it connects on the next frame, when every
// participant joins and ActionRoomUpdated is raised with status ROOM_STATUS_ACTIVE.
public class GooglePlayRTM : Singleton<GooglePlayRTM>
{
    public static event Action<GP_RTM_Room> ActionRoomUpdated;
    public static event Action<GP_RTM_Network_Package> ActionDataRecieved;
    public static event Action<GP_Invite> ActionInvitationReceived;

    public GP_RTM_Room currentRoom = new GP_RTM_Room();
    Dictionary<string, GP_Invite> invitations = new Dictionary<string, GP_Invite>();
    static int roomCount;
    static int inviteCount;

    public static string ParticipantId(string playerId)
    {
        return "p_" + playerId;
    }

    public void FindMatch(int minPlayers, int maxPlayers, params string[] playersToInvite)
    {
        Debug.Log("GooglePlayRTM: find match (" + minPlayers + "-" + maxPlayers + ") inviting " + string.Join(", ", playersToInvite));
        NewRoom("room_" + (++roomCount));
        foreach (string pId in playersToInvite)
        {
            GooglePlayerTemplate gpt = Singleton<GooglePlayManager>.Instance.GetPlayerById(pId);
            AddParticipant(ParticipantId(pId), pId, gpt != null ? gpt.name : pId);
        }
    }

    public void AcceptInvitation(string invitationId)
    {
        Debug.Log("GooglePlayRTM: accept invitation " + invitationId);
        GP_Invite inv = invitations[invitationId];
        invitations.Remove(invitationId);
        NewRoom(inv.roomId);
        AddParticipant(inv.inviter.id, inv.inviter.playerId, inv.inviter.DisplayName);
    }

    public void LeaveRoom()
    {
        Debug.Log("GooglePlayRTM: leave room " + currentRoom.id);
        currentRoom = new GP_RTM_Room();
    }

    public void SendDataToAll(byte[] data, GP_RTM_PackageType sendType)
    {
        Debug.Log("GooglePlayRTM: send to all: " + Encoding.UTF8.GetString(data));
    }

    void NewRoom(string roomId)
    {
        GooglePlayerTemplate me = Singleton<GooglePlayManager>.Instance.player;
        currentRoom = new GP_RTM_Room();
        currentRoom.id = roomId;
        currentRoom.status = GP_RTM_RoomStatus.ROOM_STATUS_CONNECTING;
        AddParticipant(ParticipantId(me.playerId), me.playerId, me.name);
        GP_RTM_Room room = currentRoom;
        this.Later(() => { if (currentRoom == room) Connect(); });
    }

    GP_Participant AddParticipant(string id, string playerId, string name)
    {
        GP_Participant p = currentRoom.GetParticipantById(id);
        if (p == null)
        {
            p = new GP_Participant(id, playerId, name, GP_RTM_ParticipantStatus.STATUS_INVITED);
            currentRoom.participants.Add(p);
        }
        return p;
    }

    void Connect()
    {
        currentRoom.status = GP_RTM_RoomStatus.ROOM_STATUS_ACTIVE;
        List<string> names = new List<string>();
        foreach (GP_Participant p in currentRoom.participants)
        {
            p.status = GP_RTM_ParticipantStatus.STATUS_JOINED;
            names.Add(p.id + " (" + p.DisplayName + ")");
        }
        Debug.Log("GooglePlayRTM: room " + currentRoom.id + " connected: " + string.Join(", ", names));
        if (ActionRoomUpdated != null) ActionRoomUpdated(currentRoom);
    }

    // Host side: a participant joins the current room (once connected, the room update is raised at once).
    public static void HostJoin(string participantId, string playerId, string name)
    {
        GooglePlayRTM rtm = Instance;
        Debug.Log("GooglePlayRTM: " + participantId + " (" + name + ") joins room " + rtm.currentRoom.id);
        rtm.AddParticipant(participantId, playerId, name).status = GP_RTM_ParticipantStatus.STATUS_JOINED;
        if (rtm.currentRoom.status == GP_RTM_RoomStatus.ROOM_STATUS_ACTIVE && ActionRoomUpdated != null) ActionRoomUpdated(rtm.currentRoom);
    }

    // Host side: a participant of the current room sends text (UTF-8) to this device.
    public static void HostReceive(string fromParticipantId, string text)
    {
        Debug.Log("GooglePlayRTM: received from " + fromParticipantId + ": " + text);
        if (ActionDataRecieved != null) ActionDataRecieved(new GP_RTM_Network_Package(fromParticipantId, Encoding.UTF8.GetBytes(text)));
    }

    // Host side: another player invites this device into a new room; returns the invitation id.
    public static string HostInvite(string inviterPlayerId, string inviterName)
    {
        if (Singleton<GooglePlayManager>.Instance.player == null) { Debug.Log("GooglePlayRTM: invitation from " + inviterName + " not delivered: not signed in"); return null; }
        GP_Invite inv = new GP_Invite();
        inv.id = "inv_" + (++inviteCount);
        inv.roomId = "room_" + (++roomCount);
        inv.inviter = new GP_Participant(ParticipantId(inviterPlayerId), inviterPlayerId, inviterName, GP_RTM_ParticipantStatus.STATUS_JOINED);
        Instance.invitations[inv.id] = inv;
        Debug.Log("GooglePlayRTM: invitation " + inv.id + " from " + inviterName + " (" + inv.inviter.id + ")");
        if (ActionInvitationReceived != null) ActionInvitationReceived(inv);
        return inv.id;
    }
}
