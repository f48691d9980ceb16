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

    // Follows the target's position, on y too unless outputPosY is off.
    public class SmoothTransformConstraint : ConstraintBaseClass
    {
        public bool outputPosY = true;

        protected override void OnConstraintUpdate()
        {
            Vector3 pos = target.position;
            if (!outputPosY) pos.y = transform.position.y;
            transform.position = pos;
        }
    }

    // Keeps its object over the target as targetCamera sees it, placed in orthoCamera's (UI) space; z is kept.
    public class WorldTo2DCameraConstraint : ConstraintBaseClass
    {
        public Camera targetCamera;
        public Camera orthoCamera;

        protected override void OnConstraintUpdate()
        {
            if (targetCamera == null || orthoCamera == null) return;
            Vector3 pos = orthoCamera.ViewportToWorldPoint(targetCamera.WorldToViewportPoint(target.position));
            pos.z = transform.position.z;
            transform.position = pos;
        }
    }
}
