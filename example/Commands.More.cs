// The start's further commands: the other side of the services (the player's answer to a native dialog, a room's
// other players) and a look at a value a scene object holds that `show` does not print.
using System;
using System.Reflection;
using UnityEngine;

public static partial class Commands
{
    static bool RunMore(string[] a)
    {
        switch (a[0])
        {
            // rate RATED|REMIND|DECLINED: the answer to the open rate-us dialog.
            case "rate":
                if (AndroidRateUsPopUp.Last == null) Console.WriteLine("no rate dialog");
                else AndroidRateUsPopUp.Last.Answer((AndroidDialogResult)Enum.Parse(typeof(AndroidDialogResult), a[1], true));
                return true;
            // get NAME Component.member[.member...]: e.g. get Sea/Water MyMaterialTextureOffset.mat.mainTextureOffset
            case "get":
                GameObject go = Find(string.Join(" ", a, 1, a.Length - 2));
                if (go == null) return true;
                string[] path = a[a.Length - 1].Split('.');
                object v = Array.Find(go.GetComponents<Component>(), c => c.GetType().Name == path[0]);
                const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
                for (int i = 1; i < path.Length && v != null; i++)
                {
                    FieldInfo f = v.GetType().GetField(path[i], all);
                    PropertyInfo p = f == null ? v.GetType().GetProperty(path[i], all) : null;
                    if (f == null && p == null) { Console.WriteLine("no member " + path[i]); return true; }
                    v = f != null ? f.GetValue(v) : p.GetValue(v);
                }
                MethodInfo fmt = v == null || v is Enum ? null : v.GetType().GetMethod("ToString", new[] { typeof(string) });
                Console.WriteLine(a[a.Length - 1] + " = " + (fmt == null ? v ?? "null" : fmt.Invoke(v, new object[] { "0.###" })));
                return true;
            // The other side of a multiplayer room. join PLAYERID: that player joins the current room.
            case "join": GooglePlayRTM.HostJoin(GooglePlayRTM.ParticipantId(a[1]), a[1], PlayerName(a[1])); return true;
            // say PARTICIPANTID KIND JSON: that participant sends a message of KIND (PartisipantsData, Ready,
            // GameData, PlayerDie or its number) with JSON as its data, e.g. say p_friend_ana Ready {"isReady":true}
            case "say":
                int kind = (int)Enum.Parse(typeof(MultigameManager.MultiGameProcess), a[2], true);
                string data = string.Join(" ", a, 3, a.Length - 3).Replace("\\", "\\\\").Replace("\"", "\\\"");
                GooglePlayRTM.HostReceive(a[1], "{\"multigameprocessIndex\":" + kind + ",\"data\":\"" + data + "\"}");
                return true;
            // invite PLAYERID: that player invites this device into a new room.
            case "invite": GooglePlayRTM.HostInvite(a[1], PlayerName(a[1])); return true;
        }
        return false;
    }

    static string PlayerName(string playerId)
    {
        GooglePlayerTemplate p = SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.GetPlayerById(playerId);
        return p != null ? p.name : playerId;
    }
}
