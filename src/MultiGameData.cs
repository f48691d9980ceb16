using UnityEngine;

// One state of a participant's hero in a race, sent on each hop, death and revive.
public class MultiGameData
{
    public MyCharacterDirection jumpDir;
    public Vector3 position;
    public bool isAlive;
    public int distance;
}
