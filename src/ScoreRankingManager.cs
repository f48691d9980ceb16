/*
 * Keeps one saved high score per leaderboard entry, indexed by the GameMode value, and mirrors the
 * scores to Google Play leaderboards. Awake loads the list from ES2 or creates it filled with
 * zeros, then pads it to the lbData count. SetMode picks the current slot, and SetHighScore saves
 * a higher score, raises OnChangeHighScore and submits it when connected. Opening a leaderboard
 * while disconnected starts a connection; a GameMode request is remembered so the connection
 * result can open it and submit all scores. Score-submit and leaderboard-load events refresh each
 * entry's cached leaderboard and rank label.
 */
using UnityEngine;
using System.Collections.Generic;
using SA.Common.Pattern;
using AdvancedInspector;

public class ScoreRankingManager : Singleton<ScoreRankingManager> 
{
    /// <summary>
    /// Inspector-set link between a leaderboard ID and its rank label, plus the leaderboard object,
    /// which is filled in once it is loaded or submitted.
    /// </summary>
    [System.Serializable]
    public class LeaderBoardData
    {
        public GPLeaderBoard leaderboard;
        public string leaderboardId;
        public UILabel rankLbl;
    }

    public string sTagHighScore;

    /// <summary>
    /// Empty default handlers let the class invoke these without null checks; subscribers add
    /// theirs with +=.
    /// </summary>
    public System.Action<string> OnLoadLeaderBoard = (string a) => { };
    public System.Action<int> OnChangeHighScore = (int a) => { };

    SaveConfig sConfig;
    GameDataManager gdManager;
    ConfirmWindowManager cfManager;

    /// <summary>
    /// Index i holds the best score for lbData[i], which is also the GameMode whose integer value
    /// is i.
    /// </summary>
    List<int> lHighScore = new List<int>();
    public List<LeaderBoardData> lbData = new List<LeaderBoardData>();
    
    /// <summary>
    /// Remembers which mode's leaderboard was requested before a connection existed; RootMenu means
    /// no request is pending.
    /// </summary>
    GameMode clickedLeaderboardBtn = GameMode.RootMenu;

    int curMode;

    void Awake()
    {
        cfManager = Singleton<ConfirmWindowManager>.Instance;
        gdManager = Singleton<GameDataManager>.Instance;
        sConfig = Singleton<SaveConfig>.Instance;
        // Replaced with the value SaveConfig derives from it, which then serves as the ES2 key.
        sTagHighScore = sConfig.MakeTagDefaultFileName_DefaultPass(sTagHighScore);

        if (ES2.Exists(sTagHighScore))
        {
            lHighScore = ES2.LoadList<int>(sTagHighScore);
        }
        else
        {
            for (int i = 0; i < lbData.Count; i++)
            {
                lHighScore.Add(0);
            }
            // Saved right away so later launches take the load branch.
            ES2.Save(lHighScore, sTagHighScore);
        }

        CheckValidate();
    }

    /// <summary>
    /// Pads with zeros when the saved list is shorter than lbData; for example, two saved scores
    /// and three entries adds one 0. A longer list is left as is, and the padded list is not saved
    /// here.
    /// </summary>
    void CheckValidate()
    {
        if(lHighScore.Count < lbData.Count)
        {
            for(int i = lHighScore.Count; i < lbData.Count; i++)
            {
                lHighScore.Add(0);
            }
        }
    }

    void Start()
    {
        GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
        GooglePlayConnection.ActionPlayerConnected += OnPlayerConnected;
        GooglePlayConnection.ActionPlayerDisconnected += OnPlayerDisconnected;
        GooglePlayConnection.ActionConnectionStateChanged += OnConnectionResult;
        GooglePlayManager.ActionScoreSubmited += OnScoreSbumitted;
        GooglePlayManager.ActionLeaderboardsLoaded += ActionLeaderboardsLoaded;
    }

    public void SetMode(GameMode mGame)
    {
        curMode = (int)mGame;
    }

    public int GetCurHighScore()
    {
        return lHighScore[curMode];
    }
    
    public int GetHighScore(GameMode mGame)
    {       
        return lHighScore[(int)mGame];
    }

    /// <summary>
    /// Only a strictly higher score is kept; an equal or lower score is not saved, raised or
    /// submitted.
    /// </summary>
    public void SetHighScore(int score)
    {
        if (lHighScore[curMode] < score)
        {
            lHighScore[curMode] = score;

            ES2.Save(lHighScore, sTagHighScore);
            // Subscribers receive the slot index, not the score.
            OnChangeHighScore(curMode);

            SubmitCurLevelScore(score);
        }
    }

    /// <summary>
    /// Returns 0 when the entry or its leaderboard is missing, for instance before any leaderboard
    /// data has loaded.
    /// </summary>
    public int GetRanking(GameMode mg)
    {
        if (lbData[(int)mg] != null)
        {
            if(lbData[(int)mg].leaderboard != null)
            {
                return lbData[(int)mg].leaderboard.GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL).Rank;
            }
        }
        return 0;
    }

    void OnPlayerDisconnected()
    {

    }

    void OnPlayerConnected()
    {
        // Removes itself to stay one-shot; the open methods add it again on each connection
        // attempt.
        GooglePlayConnection.ActionPlayerConnected -= OnPlayerConnected;
    }

    void OnConnectionResult(GPConnectionState gs)
    {

    }

    void ActionConnectionResultReceived(GooglePlayConnectionResult result)
    {
        if (result.IsSuccess)
        {
            // A successful connection opens the pending leaderboard, clears the request and
            // uploads every saved score.
            switch (clickedLeaderboardBtn)
            {
                case GameMode.RootMenu:
                    break;
                case GameMode.SingleMode:
                    OpenLeaderBoard(GameMode.SingleMode);
                    break;
                case GameMode.MultiMode:
                    OpenLeaderBoard(GameMode.MultiMode);
                    break;
                default:
                    break;
            }
            clickedLeaderboardBtn = GameMode.RootMenu;

            SubmitAllScore();
        }
        else
        {

        }
    }

    void OnScoreSbumitted(GP_LeaderboardResult result)
    {
        for (int i = 0; i < lbData.Count; i++)
        {
            // Matches the submitted leaderboard to its entry by ID, caches it and shows the
            // player's all-time global rank.
            if (result.isSuccess && result.Leaderboard != null && result.Leaderboard.Id.Equals(lbData[i].leaderboardId))
            {
                lbData[i].leaderboard = result.Leaderboard;
                if (lbData[i].rankLbl)
                {
                    lbData[i].rankLbl.text = lbData[i].leaderboard.GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL).Rank.ToString();
                }
                OnLoadLeaderBoard(lbData[i].leaderboardId);
            }
        }
    }

    void ActionLeaderboardsLoaded(GooglePlayResult gr)
    {
        if (gr.IsSucceeded)
        {
            for (int i = 0; i < lbData.Count; i++)
            {
                // After a bulk load, each entry looks up its own leaderboard by ID; entries not
                // found keep their previous data.
                GPLeaderBoard leaderboard = Singleton<GooglePlayManager>.Instance.GetLeaderBoard(lbData[i].leaderboardId);

                if (leaderboard != null && leaderboard.Id.Equals(lbData[i].leaderboardId))
                {
                    lbData[i].leaderboard = leaderboard;
                    if (lbData[i].rankLbl)
                    {
                        lbData[i].rankLbl.text = lbData[i].leaderboard.GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL).Rank.ToString();
                    }
                    OnLoadLeaderBoard(lbData[i].leaderboardId);
                }

            }
        }
    }

    /// <summary>
    /// Submits to the current mode's leaderboard only when connected; otherwise the new score stays
    /// local until SubmitAllScore runs.
    /// </summary>
    void SubmitCurLevelScore(int score)
    {
        if (GooglePlayConnection.State != GPConnectionState.STATE_CONNECTED)
            return;

        Singleton<GooglePlayManager>.Instance.SubmitScoreById(lbData[curMode].leaderboardId, score);
    }

    void SubmitAllScore()
    {
        if (GooglePlayConnection.State != GPConnectionState.STATE_CONNECTED)
            return;

        // Pairs lHighScore[i] with lbData[i], which relies on the two lists sharing indices.
        for (int i = 0; i < lbData.Count; i++)
        {
            Singleton<GooglePlayManager>.Instance.SubmitScoreById(lbData[i].leaderboardId, lHighScore[i]);
        }
    }

    void LoadScore(int leaderboardIndex)
    {             
        if (GooglePlayConnection.State != GPConnectionState.STATE_CONNECTED)
            return;

        // Requests player-centered, all-time global scores for one entry, and only when connected.
        Singleton<GooglePlayManager>.Instance.LoadPlayerCenteredScores(lbData[leaderboardIndex].leaderboardId, GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL, 2);
    }

    void OpenUI(int index)
    {
        Singleton<MySoundManager>.Instance.SoundEffect(SEffectType.Click_1);
        // While connecting it returns without acting; when disconnected it starts a connection and
        // returns, so the leaderboard is shown only on a later call.
        if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTING)
        {
            return;
        }
        else if(GooglePlayConnection.State != GPConnectionState.STATE_CONNECTED)
        {
            GooglePlayConnection.Instance.Connect();
            GooglePlayConnection.ActionPlayerConnected += OnPlayerConnected;
            return;
        }
        if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
        {
            Singleton<GooglePlayManager>.Instance.ShowLeaderBoardById(lbData[index].leaderboardId);
        }
    }

    /// <summary>
    /// Same connection handling as OpenUI but by raw ID, and it also uploads all scores when it
    /// shows the board.
    /// </summary>
    public void OpenLeaderBoard(string lboardId)
    {
        Singleton<MySoundManager>.Instance.SoundEffect(SEffectType.Click_1);
        if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTING)
        {
            return;
        }
        else if (GooglePlayConnection.State != GPConnectionState.STATE_CONNECTED)
        {
            GooglePlayConnection.Instance.Connect();
            GooglePlayConnection.ActionPlayerConnected += OnPlayerConnected;
            return;
        }
        if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
        {
            Singleton<GooglePlayManager>.Instance.ShowLeaderBoardById(lboardId);
            SubmitAllScore();
        }
    }

    public void OpenLeaderBoard(GameMode mGame)
    {
        Singleton<MySoundManager>.Instance.SoundEffect(SEffectType.Click_1);
        if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTING)
        {
            return;
        }
        else if (GooglePlayConnection.State != GPConnectionState.STATE_CONNECTED)
        {
            GooglePlayConnection.Instance.Connect();
            GooglePlayConnection.ActionPlayerConnected += OnPlayerConnected;
            // Only this overload records the request, so ActionConnectionResultReceived can open
            // it after connecting.
            clickedLeaderboardBtn = mGame;
            return;
        }
        if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
        {
            Singleton<GooglePlayManager>.Instance.ShowLeaderBoardById(lbData[(int)mGame].leaderboardId);
        }
    }

    public LeaderBoardData GetLeaderboard(GameMode mgame)
    {
        return lbData[(int)mgame];
    }

    public LeaderBoardData GetLeaderboard(int index)
    {
        return lbData[index];
    }

    /// <summary>
    /// Uses the slot chosen by SetMode; curMode stays 0 until SetMode is called.
    /// </summary>
    public LeaderBoardData GetCurLevelLeaderboard()
    {
        return lbData[curMode];
    }
}
