/*
 * Exposes ES2's default-folder deletion as a public method, for example for a button event.
 */
using UnityEngine;
using SA.Common.Pattern;

public class DeleteES2DefaultFolder : MonoBehaviour 
{
    public void DeleteDefaultFolder()
    {
        ES2.DeleteDefaultFolder();
    }
}
