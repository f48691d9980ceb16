using UnityEngine;
using PathologicalGames;

public class MyScoreBar : MonoBehaviour {
    public UIProgressBar scoreBar;
    public UILabel scoreLbl;
    public UISprite progressBarForeground;

    #region 이펙트 스폰 부분
    /// <summary>
    /// Effect Pool List * 이펙트 스폰용 풀 리스트
    /// </summary>
    [SerializeField]
    private bool isSpawnEffect = true;
    public MyPoolList effectPoolName = MyPoolList.Effects;
    private SpawnPool effectPool;

    /// <summary>
    /// 이펙트 프리팹
    /// </summary>
    public Transform starEffectPrefab;

    #endregion

    #region 목표 점수 탭에 대한 방식 (별, 빛 팡 뜨면서 등)

    /// <summary>
    /// 목표 점수에 별 넣기 옵션
    /// </summary>
    public bool useGoalScoreTween = false;

    /// <summary>
    /// 목표 점수 타겟 위치들 * 목표 점수 지정한 위치에 별 생성함 
    /// </summary>
    public Transform[] goalScoreStarTrans;
    public UITweener[] goalScoreStarTweeners;

    #endregion

    /// <summary>
    /// 전체 스코어 바의 길이 / 목표 점수에 해당하는 퍼센테이지를 찾을 때 사용함
    /// </summary>
    public float scoreBarLength;


    /// <summary>
    /// 퍼센테이지용 변수: 최종 스코어 / progressBar value의 관계값
    /// </summary>
    public float inverseEndScore;

    public float targetScore;
    public float curScore;
    public float deltaScore;
    /// <summary>
    /// SetScore multiplies the remaining gap by this step, and .001 * 1000 / 30 is 1/30. So the
    /// shown score reaches the new target in about 30 Update calls. For example, going from 0 to
    /// 300 adds 10 per frame.
    /// </summary>
    public float deltaScoreStep = .001f * 1000 / 30f;
    private int missionScore;
    private int starNum;

    private void Awake() {
        if (useGoalScoreTween) {
            if(goalScoreStarTrans != null || goalScoreStarTweeners != null) {
                if(goalScoreStarTrans.Length != goalScoreStarTweeners.Length) {
                }
            }
        }

        scoreBarLength = progressBarForeground.width;
        if (isSpawnEffect) {
            // A PoolManager pool named after the enum value must already be registered when this
            // Awake runs.
            effectPool = PoolManager.Pools[effectPoolName.ToString()];
        }
    }

    void Update () {
        if (targetScore != curScore) {
            curScore += deltaScore;
            scoreBar.value = curScore * inverseEndScore;

            if (targetScore <= curScore) {
                // Snapping curScore to the integer target stops the outer check from running
                // again. A target below curScore also lands here on the first step, so a lower
                // score is shown at once.
                targetScore = curScore = (int)targetScore;
                scoreBar.value = curScore * inverseEndScore;
            }

            int flrScore = Mathf.FloorToInt(curScore);
            if (curScore >= flrScore) {
                if (missionScore == 0) {                    
                    scoreLbl.text = string.Format("{0} ", flrScore);
                } else {
                    scoreLbl.text = string.Format("{0} / {1}", flrScore, missionScore);
                }
            }
        }
	}

    /// <summary>
    /// 일반적인 초기 설정 (스코어 길이, 시작 점수 등 설정)
    /// </summary>
    /// <param name="totalValue"></param>
    public void SetInital( int totalValue) {
        missionScore = 0;
        // The bar value is curScore times this. A totalValue of 0 gives float infinity, not an
        // exception.
        inverseEndScore = 1f / totalValue;
        scoreBar.value = 0;
        targetScore = curScore = 0;
        scoreLbl.text = curScore.ToString();
    }

    public void SetInital(int[] starScore) {
        if(useGoalScoreTween && goalScoreStarTrans.Length != starScore.Length) {    
            return;
        }
        missionScore = 0;
        // The last entry is the score of a full bar. With {100, 200, 400}, a score of 100 fills a
        // quarter of the bar.
        inverseEndScore = 1f / starScore[starScore.Length - 1];
        scoreBar.value = 0;
        targetScore = curScore = 0;
        float value = 0f;
        // The last star is never moved and keeps its scene position.
        for (int i = 0; i < goalScoreStarTrans.Length - 1; i++) {
            value = 1f * starScore[i] / (1f * starScore[starScore.Length - 1]);
            // Each star is offset from the foreground's local x by its share of the bar width, both in
            // the bar's pixels. For example, a width of 400 and a value of 0.25 give an offset of 100.
            goalScoreStarTrans[i].localPosition = new Vector3(progressBarForeground.transform.localPosition.x + scoreBarLength * value,
                goalScoreStarTrans[i].localPosition.y,
                goalScoreStarTrans[i].localPosition.z);
        }
    }

    public void SetMissionScore(int missionScore) {
        this.missionScore = missionScore;
        scoreLbl.text = string.Format("0 / {0}", missionScore);
    }

    public void Reset(int missionScore) {                
        this.missionScore = missionScore;
        starNum = 0;
        if (useGoalScoreTween && goalScoreStarTweeners != null) {
            for (int i = 0; i < goalScoreStarTweeners.Length; i++) {
                goalScoreStarTweeners[i].ResetToBeginning();
            }
        }
        
        if (missionScore == 0) {
            scoreLbl.text = "0";
        } else {
            scoreLbl.text = string.Format("0 / {0}", missionScore);
        }
        
        scoreBar.value = 0;
        targetScore = curScore = 0;
    }

    public void SetScore(int score) {
        targetScore = score;
        deltaScore = (targetScore - curScore) * deltaScoreStep;
    }

    public void EffectStarActive(int sNum) {
        // sNum is the count of stars reached, so stars only advance. Repeated or lower counts, and
        // counts above the number of stars, do nothing.
        if(starNum >= sNum || goalScoreStarTrans.Length < sNum) {
            return;
        }
        if (isSpawnEffect) {
            // Every newly reached star gets its effect, so a jump from 0 to 3 stars plays three.
            for (int i = starNum; i < sNum; i++) {
                if (useGoalScoreTween && goalScoreStarTweeners != null) {
                    goalScoreStarTweeners[i].PlayForward();
                }
                Transform newEffect = effectPool.Spawn(starEffectPrefab);
                newEffect.position = goalScoreStarTrans[i].position;
            }
        }

        // This is updated even when effects are off, so later calls never replay earlier stars.
        starNum = sNum;
    }
}
