/*
 * Blends a CurvedWorld controller's X and Z bend between two set states over trasientTime seconds,
 * again and again, after random waits. Start snaps to state 1, works out the per-second speeds,
 * and starts the auto loop. After each wait the loop runs a forward or reverse blend depending on
 * isTransientForward, which ITransient flips when a blend completes. Each blend also plays mTween
 * in the matching direction.
 */
using System.Collections;
using UnityEngine;
using VacuumShaders.CurvedWorld;

public class MyCurveTransientController : MonoBehaviour {

    public CurvedWorld_Controller cgCtrl;
    /// <summary>
    /// Length of one blend in seconds; the speeds are worked out from it only once, in Start.
    /// </summary>
    public float trasientTime = 2.0f;

    public float autoTransWaitTimeMin = 15.0f;
    public float autoTransWaitTimeMax = 30.0f;

    // 풍경 인식
    public MultiTweenPlay mTween;

    // 상태 1이랑 상태 2만 있을 예정이라 한 방향이면 됨.
    public float x_Axis_Bend_Size_from;
    public float x_Axis_Bend_Size_to;

    public float z_Axis_Bend_Size_from;
    public float z_Axis_Bend_Size_to;

    /// <summary>
    /// Change per second; for example, from 0 to -10 over 2 s gives -5.
    /// </summary>
    private float xSpeed;
    private float zSpeed;

    private bool isTransientForward = true;

    private void Start() {
        SetState_1();
        xSpeed = (x_Axis_Bend_Size_to - x_Axis_Bend_Size_from) / trasientTime;
        zSpeed = (z_Axis_Bend_Size_to - z_Axis_Bend_Size_from) / trasientTime;
        AutoTransient();
    }

    IEnumerator ITransient() {
        bool loop = true;

        while (loop) {
            yield return new WaitForEndOfFrame();

            if (isTransientForward) {
                cgCtrl._V_CW_Bend_X += xSpeed * Time.deltaTime;
                cgCtrl._V_CW_Bend_Z += zSpeed * Time.deltaTime;

                // Only X is tested, and forward ends when X reaches or drops below the to-value,
                // so the to-value is expected below the from-value; both axes then snap exactly.
                if (cgCtrl._V_CW_Bend_X <= x_Axis_Bend_Size_to) {
                    cgCtrl._V_CW_Bend_X = x_Axis_Bend_Size_to;
                    cgCtrl._V_CW_Bend_Z = z_Axis_Bend_Size_to;
                    isTransientForward = false;

                    loop = false;
                }
            }
            else {
                cgCtrl._V_CW_Bend_X -= xSpeed * Time.deltaTime;
                cgCtrl._V_CW_Bend_Z -= zSpeed * Time.deltaTime;

                // Reverse runs the same speeds backwards and ends when X reaches or passes the
                // from-value.
                if (cgCtrl._V_CW_Bend_X >= x_Axis_Bend_Size_from) {
                    cgCtrl._V_CW_Bend_X = x_Axis_Bend_Size_from;
                    cgCtrl._V_CW_Bend_Z = z_Axis_Bend_Size_from;
                    isTransientForward = true;

                    loop = false;
                }
            }
        }
    }

    IEnumerator IAutoTrasnient() {
        bool loop = true;
        float waitTime = 0;

        while (loop) {
            // A new random wait between the min and max is drawn before every switch.
            waitTime = Random.Range(autoTransWaitTimeMin, autoTransWaitTimeMax);
            yield return new WaitForSeconds(waitTime);

            // The flag left by the last finished blend picks the direction, so the states
            // alternate.
            if (isTransientForward) TransientForward();
            else TransientReverse();

            SA.Common.Pattern.Singleton<MySoundManager>.Instance.SoundEffect(SEffectType.ChangeCurve);
        }
    }

    public void SetState_1() {
        cgCtrl._V_CW_Bend_X = x_Axis_Bend_Size_from;
        cgCtrl._V_CW_Bend_Z = z_Axis_Bend_Size_from;
    }

    public void SetState_2() {
        cgCtrl._V_CW_Bend_X = x_Axis_Bend_Size_to;
        cgCtrl._V_CW_Bend_Z = z_Axis_Bend_Size_to;
    }

    /// <summary>
    /// Each direction first stops a running blend and snaps to its own start state, so an
    /// interrupted blend still begins from a known bend.
    /// </summary>
    public void TransientForward() {
        SetState_1();

        isTransientForward = true;
        // Stopping by name affects only coroutines that were started by name, which is why
        // ITransient is started with a string too.
        StopCoroutine("ITransient");
        StartCoroutine("ITransient");

        mTween.PlayForward();
    }

    public void TransientReverse() {
        SetState_2();

        isTransientForward = false;
        StopCoroutine("ITransient");
        StartCoroutine("ITransient");

        mTween.PlayReverse();
    }

    public void AutoTransient() {
        // Each call starts another independent loop.
        StartCoroutine(IAutoTrasnient());
    }
}
