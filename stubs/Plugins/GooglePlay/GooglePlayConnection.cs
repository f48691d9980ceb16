// Stand-in for the Google Play games sign-in (GooglePlayConnection, GPConnectionState): Connect goes to
// STATE_CONNECTING at once and to STATE_CONNECTED on the next frame, raising the connection events.
using System;
using SA.Common.Pattern;
using UnityEngine;

public enum GPConnectionState { STATE_DISCONNECTED, STATE_CONNECTING, STATE_CONNECTED }

public class GooglePlayConnection : Singleton<GooglePlayConnection>
{
    public static GPConnectionState State = GPConnectionState.STATE_DISCONNECTED;
    public static event Action ActionPlayerConnected = delegate { };
    public static event Action ActionPlayerDisconnected = delegate { };
    public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived = delegate { };
    public static event Action<GPConnectionState> ActionConnectionStateChanged = delegate { };

    /// <summary>
    /// Sign-in here always succeeds one frame later with no prompt, while a real Play Games
    /// connection can fail or ask the user.
    /// </summary>
    public void Connect()
    {
        Debug.Log("GooglePlayConnection.Connect()" + (State == GPConnectionState.STATE_DISCONNECTED ? "" : ": already " + State));
        if (State != GPConnectionState.STATE_DISCONNECTED) return;
        SetState(GPConnectionState.STATE_CONNECTING);
        this.Later(() =>
        {
            SetState(GPConnectionState.STATE_CONNECTED);
            Debug.Log("GooglePlayConnection: signed in as " + GooglePlayManager.MyPlayerId);
            ActionPlayerConnected();
            ActionConnectionResultReceived(new GooglePlayConnectionResult { IsSuccess = true });
        });
    }

    static void SetState(GPConnectionState s)
    {
        State = s;
        ActionConnectionStateChanged(s);
    }

    public static void TestReset()
    {
        State = GPConnectionState.STATE_DISCONNECTED;
    }
}
