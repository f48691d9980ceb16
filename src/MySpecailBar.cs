/*
 * Runs a per-stage chase meter. A wave value on uiBar rises while the player stands still, and a
 * goal marker slides toward the fixed player indicator as moves are made. PlayProcess starts
 * IProcess: if PlayerMove is not called for checkPlayerHoldTime seconds, the wave grows, and when
 * it reaches the indicator OnPlayerDie fires and the process pauses. While the player keeps
 * moving, a goal that reaches the indicator fires OnReachGoal and the next goal is one step
 * longer. Positions are fractions of the bar width, turned into local X by the property setters.
 */
using System.Collections;
using UnityEngine;

public class MySpecailBar : MonoBehaviour {

    // 스테이지에 이동 횟수에 따라 Wave의 Speed를 추가했다가 빼며 속도 조절.

    public HudTextManager hTextManager;
    public Color hTextColor;

    /// <summary>
    /// The empty default delegates let these be invoked with no subscribers.
    /// </summary>
    public System.Action OnPlayerDie = delegate { };
    public System.Action OnReachGoal = delegate { };

    // Indicators.
    public UIProgressBar uiBar;

    public UITweener playerIndicatorTween;
    public Transform playerIndicator;
    private Vector3 gaoPosV = Vector3.zero;
    public Transform goalPos;

    // Initial Value.
    public int initalGoalDistance = 15;
    /// <summary>
    /// Fraction of the bar where the player indicator sits; the wave reaching it means death, and
    /// the goal reaching it means success.
    /// </summary>
    public float initalPlayerIndicatorPos = 0.3f;
    public float waveFollowSpeed = 0.1f;
    public float checkPlayerHoldTime = 1;
    public float decreadeWavePos = 0.015f;

    // Goal Timer.
    private int level;
    private float curGoalPos;
    private int _curGoalDistance;
    /// <summary>
    /// Reciprocal of the current level's full goal distance, so the remaining distance times this
    /// gives a fraction that falls from 1 to 0.
    /// </summary>
    public float invCurLevelGoalDist;

    // Wave Effect State.
    private float _curWavePos;

    private bool playerMove;

    private float barWidth;
    private float barLeftPosX;

    private int curGoalDistance {
        get { return _curGoalDistance; }
        set {
            _curGoalDistance = value;
            // For example, with 15 as the start, a distance of 15 gives 1 (right end), and 4 left
            // gives about 0.267, which is at or below 0.3 and counts as reached.
            curGoalPos = _curGoalDistance * invCurLevelGoalDist;

            gaoPosV.x = barLeftPosX + (barWidth * curGoalPos);
            gaoPosV.y = goalPos.localPosition.y;
            gaoPosV.z = goalPos.localPosition.z;

            goalPos.localPosition = gaoPosV;
        }
    }

    private float curWavePos {
        get { return _curWavePos; }
        set {
            _curWavePos = value;

            // Clamped at 0 from below only.
            if(_curWavePos <= 0) {
                _curWavePos = 0;
            }

            uiBar.value = _curWavePos;
        }
    }

    private void Start() {
        barLeftPosX = uiBar.transform.localPosition.x;
        // The goal marker's starting X is taken as the bar's right end, so it must start there.
        barWidth = goalPos.localPosition.x - barLeftPosX;

        Vector3 p = playerIndicator.localPosition;
        p.x = barLeftPosX + (barWidth * initalPlayerIndicatorPos);
        playerIndicator.localPosition = p;

        ResetGoalDistance();
    }

    private bool isPauseProcess;

    private void ResetGoalDistance() {
        level = 0;
        _curGoalDistance = initalGoalDistance;
        invCurLevelGoalDist = 1 / (float)_curGoalDistance;

        curGoalDistance = _curGoalDistance;  // GoalDistance Setter로 값 변경 필요.
    }

    private IEnumerator IProcess() {
        bool loop = true;

        ResetGoalDistance();
        curWavePos = 0;

        float chTime = checkPlayerHoldTime;

        while (loop) {
            yield return new WaitForEndOfFrame();

            while (isPauseProcess) yield return new WaitForSeconds(0.1f);

            // Each move restarts the hold timer.
            if (playerMove) {
                playerMove = false;
                chTime = checkPlayerHoldTime;
            }

            chTime -= Time.deltaTime;

            // After the hold time the wave grows; with 0.1 per second it needs 3 s to go from 0 to
            // 0.3.
            if (chTime <= 0) {
                curWavePos += waveFollowSpeed * Time.deltaTime;

                if (curWavePos >= initalPlayerIndicatorPos) {
                    OnPlayerDie();
                    PauseProcess();
                }
            }
            else {
                // 여기 안에 들어가면 보너스 점수 획득.
                if (curGoalPos <= initalPlayerIndicatorPos) {
                    // The goal is checked only within the hold time after a move; level 1 gives a
                    // distance of 16, and the setter puts the marker back at the right end.
                    OnReachGoal();

                    ++level;
                    _curGoalDistance = level + initalGoalDistance;
                    invCurLevelGoalDist = 1 / (float)_curGoalDistance;

                    curGoalDistance = _curGoalDistance;

                    hTextManager.AddText(SA.Common.Pattern.Singleton<UIManager>.Instance.reachGoalBonusScore.ToString(), hTextColor, 1f);
                }
            }
        }
    }

    public void PlayerMove() {
        playerIndicatorTween.ResetToBeginning();
        playerIndicatorTween.PlayForward();

        playerMove = true;

        // Each move brings the goal one step closer and pushes the wave back, which stays at 0 or
        // above.
        curGoalDistance--;
        curWavePos -= decreadeWavePos;
    }

    public void Reset() {
        ResetGoalDistance();
        curWavePos = 0;

        isPauseProcess = false;

        // Stops the running IProcess as well as resetting the values.
        StopAllCoroutines();
    }

    public void PlayProcess() {
        isPauseProcess = false;
        // Each call starts a new IProcess, which resets the distance and wave itself.
        StartCoroutine(IProcess());
    }

    public void StopProcess() {
        StopAllCoroutines();
    }

    public void PauseProcess() {
        isPauseProcess = true;
    }

    public void ResumeProcess() {
        isPauseProcess = false;
    }

    public void PlayerReTry() {
        curWavePos = 0;
        // Setting playerMove restarts the hold timer on the next frame.
        playerMove = true;

        ResumeProcess();
    }
}
