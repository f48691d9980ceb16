/*
 * Plain data holders for a participant's ready flag and indexed string payloads.
 */
using UnityEngine;

public class ReadyData
{
    public string partisipantId;
    public bool isReady = false;
}

public class DataTrans
{
    public int multigameprocessIndex;
    public string data;
}
