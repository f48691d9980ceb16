// Stand-in for PathologicalGames constraints: SmoothTransformConstraint and WorldTo2DCameraConstraint.
using UnityEngine;

namespace PathologicalGames
{
    public abstract class ConstraintBaseClass : MonoBehaviour
    {
        public Transform target;

        protected virtual void LateUpdate()
        {
            if (target != null) OnConstraintUpdate();
        }

        protected abstract void OnConstraintUpdate();
    }

    // Follows the target's position on the chosen axes; positionSpeed 0 snaps, otherwise eases at that rate per second.
    public class SmoothTransformConstraint : ConstraintBaseClass
    {
        public bool outputPosX = true, outputPosY = true, outputPosZ = true;
        public float positionSpeed;

        protected override void OnConstraintUpdate()
        {
            Vector3 pos = transform.position, goal = target.position;
            if (outputPosX) pos.x = goal.x;
            if (outputPosY) pos.y = goal.y;
            if (outputPosZ) pos.z = goal.z;
            transform.position = positionSpeed > 0 ? Vector3.Lerp(transform.position, pos, Mathf.Min(1f, positionSpeed * Time.deltaTime)) : pos;
        }
    }

    // Keeps its object over the target as targetCamera sees it, placed in orthoCamera's (UI) space; z is kept.
    public class WorldTo2DCameraConstraint : ConstraintBaseClass
    {
        public Camera targetCamera;
        public Camera orthoCamera;
        public Vector3 offset;

        protected override void OnConstraintUpdate()
        {
            if (targetCamera == null || orthoCamera == null) return;
            Vector3 pos = orthoCamera.ViewportToWorldPoint(targetCamera.WorldToViewportPoint(target.position)) + offset;
            pos.z = transform.position.z;
            transform.position = pos;
        }
    }
}
