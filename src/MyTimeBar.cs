/*
 * Runs a count-up or countdown timer that drives a progress bar and a seconds label. SetInital
 * must run first: it stops any running coroutine, stores the end time and its inverse, and places
 * curtime at 0 for Up or at endOfTime for Down. StartTime launches CheckTime, which moves curtime
 * in 0.1 second steps, fills the bar as curtime / endOfTime and replays the label tween whenever
 * the whole second changes. Once the end is reached it fires OnEndOfTime, which starts as an empty
 * lambda so it can be called without a null check. For Up it passes false, and for Down it passes
 * true. Pausing holds the loop without stopping the coroutine.
 */
using System;
using UnityEngine;
using System.Collections;
using AdvancedInspector;

[AdvancedInspector.AdvancedInspector]
public class MyTimeBar : MonoBehaviour {
    public enum BarDirection {
        Up,
        Down
    }
    
    private BarDirection bDir;

    [Inspect]
    public UIProgressBar timeBar;
    [Inspect]
    public UITweener timeLblTween;
    [Inspect]
    public UILabel timeLbl;
    [Inspect]
    public UISprite progressBarForeground;

    /// <summary>
    /// 전체 스코어 바의 길이 / 목표 점수에 해당하는 퍼센테이지를 찾을 때 사용함
    /// </summary>
    private float barWidth;

    /// <summary>
    /// 퍼센테이지용 변수
    /// </summary>
    private float inverseTime;

    [Inspect, ReadOnly]
    private float endOfTime;

    [Inspect, ReadOnly]
    private float curtime;
    [Inspect, ReadOnly]
    private bool isLimitEndofTime;

    [Inspect, ReadOnly]
    private bool isPause;
    public bool isActive = false;

    /// <summary>
    /// 시간이 끝났을 때 발생하는 함수
    /// 1. 증가 : 시간을 초과했는지, 아닌지 bool
    /// 2. 감소 : 시간을 초과 당했는지, 아닌지 bool
    /// </summary>
    public Action<bool> OnEndOfTime = a => { };
    private void Awake() {
        barWidth = progressBarForeground.width;
    }

    /// <summary>
    /// Each pass waits 0.1 s of scaled time, then waits frame by frame while isPause is set, so
    /// time does not advance during a pause. Example, Down with endOfTime 30: after one pass
    /// curtime is 29.9 and the bar reads 29.9 / 30. The label drops from 30 to 29 and the tween
    /// replays.
    /// </summary>
    private IEnumerator CheckTime() {
        isActive = true;
        int timeInt = (int)curtime;
        timeLbl.text = timeInt.ToString();
        while (isActive) {
            yield return new WaitForSeconds(0.1f);
            while (isPause) {
                yield return new WaitForEndOfFrame();
            }
            if (bDir == BarDirection.Up) {
                curtime += 0.1f;
                if (curtime >= endOfTime) {
                    isActive = false;
                    OnEndOfTime(false);
                }
            } else {
                curtime -= 0.1f;
                if(curtime <= 0f) {
                    isActive = false;
                    OnEndOfTime(true);
                }
            }
            timeBar.value = curtime * inverseTime;
            if(timeInt != (int)curtime) {
                timeInt = (int)curtime;
                timeLbl.text = timeInt.ToString();
                timeLblTween.ResetToBeginning();
                timeLblTween.PlayForward();
            }
        }
        
    }

    /// <summary>
    /// 일반적인 초기 설정 (스코어 길이, 시작 시간, 끝나는 시간 등 설정)
    /// </summary>
    public void SetInital(bool isLimitEndofTime, float endOfTime, BarDirection bDir) {
        StopAllCoroutines();
        isActive = false;
        this.isLimitEndofTime = isLimitEndofTime;
        this.endOfTime = endOfTime;
        inverseTime = 1f / endOfTime;
        this.bDir = bDir;        
        if (bDir == BarDirection.Up) {
            curtime = 0f;
            timeBar.value = 0f;
        } else {
            curtime = endOfTime;
            timeBar.value = 1f;
        }
    }

    public void StartTime() {
        isActive = true;
        StartCoroutine(CheckTime());
    }

    public void StopTime() {
        isActive = false;
        StopAllCoroutines();
    }

    /// <summary>
    /// Label and bar go to zero in both directions, while curtime returns to the start for the
    /// current direction. The coroutine is not stopped.
    /// </summary>
    public void Reset() {
        timeLbl.text = "0";
        timeBar.value = 0f;
        if (bDir == BarDirection.Up) {
            curtime = 0f;
        } else {
            curtime = endOfTime;
        }
    }

    public float GetCurTime() {
        return curtime;
    }

    /// <summary>
    /// Takes whole seconds; the bar and label show the change on the next CheckTime pass.
    /// </summary>
    public void SetCurTime(int time) {
        curtime = time;
    }

    public void AddCurTime(float time) {
        curtime += time;
        // Only the upper end is clamped, and only when isLimitEndofTime is set. For example, with
        // endOfTime 60 and curtime 55, adding 10 gives 60 rather than 65.
        if (isLimitEndofTime && curtime >= endOfTime) {
            curtime = endOfTime;
        }        
    }

    public void SetPauseTime(bool isPause) {
        this.isPause = isPause;
    }
}
