using UnityEngine;

/// <summary>
/// Keeps this object over target: the target's place on targetCamera's view is taken to the
/// same place on followerCamera's view.
/// </summary>
public class FollowDifferentCameraTarget : MonoBehaviour
{
    public Transform target;
    public Camera targetCamera;
    public Camera followerCamera;

    void LateUpdate()
    {
        Vector3 viewPos = targetCamera.WorldToViewportPoint(target.position);
        Vector3 pos = followerCamera.ViewportToWorldPoint(viewPos);

        // Only x and y follow; the depth stays where it is.
        pos.z = transform.position.z;
        transform.position = pos;
    }
}
