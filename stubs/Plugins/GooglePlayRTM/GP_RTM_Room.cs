// Stand-in for the Google Play real-time multiplayer room: the room, its participants, a received package and an invitation.
using System.Collections.Generic;

/// <summary>
/// Google's real-time rooms also report inviting and auto-matching states.
/// </summary>
public enum GP_RTM_RoomStatus { ROOM_VARIANT_DEFAULT, ROOM_STATUS_CONNECTING, ROOM_STATUS_ACTIVE }

/// <summary>
/// Participants there can also decline or leave.
/// </summary>
public enum GP_RTM_ParticipantStatus { STATUS_INVITED, STATUS_JOINED }

public enum GP_RTM_PackageType { RELIABLE }

public class GP_Participant
{
    public string id;
    public string playerId;
    public string DisplayName;
    public GP_RTM_ParticipantStatus status;

    public GP_Participant(string id, string playerId, string displayName, GP_RTM_ParticipantStatus status)
    {
        this.id = id; this.playerId = playerId; DisplayName = displayName; this.status = status;
    }
}

public class GP_RTM_Room
{
    public string id;
    public GP_RTM_RoomStatus status = GP_RTM_RoomStatus.ROOM_VARIANT_DEFAULT;
    public List<GP_Participant> participants = new List<GP_Participant>();

    public GP_Participant GetParticipantById(string id)
    {
        return participants.Find(p => p.id == id);
    }
}

public class GP_RTM_Network_Package
{
    public string participantId;
    public byte[] buffer;

    public GP_RTM_Network_Package(string participantId, byte[] buffer)
    {
        this.participantId = participantId; this.buffer = buffer;
    }
}

public class GP_Invite
{
    public string id;
    public string roomId;
    public GP_Participant inviter;
}
