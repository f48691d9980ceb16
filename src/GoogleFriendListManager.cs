/*
 * Shows a window listing Google Play friends, lets the player tick which ones to invite, and
 * passes the ticked players to the multigame manager for a manual match once the window finishes
 * closing. LoadFriendsBtn asks GooglePlayManager to load friends and subscribes
 * OnFriendListLoaded, which unsubscribes itself, returns old rows to the spawn pool and spawns one
 * checked FriendInfoItem per friend whose player data resolves. Check state lives in lGPInfore,
 * filled alongside lSpawnedFriendInfoItem. InviteFriendBtn sets a flag and closes;
 * OnCloseTweenFinish reads that flag, sends the checked players, and clears it.
 */
using UnityEngine;
using System.Collections.Generic;
using AdvancedInspector;
using PathologicalGames;


[AdvancedInspector]
public class GoogleFriendListManager : WindowTweenManager {

    [Inspect]
    public SpawnPool friendInfoItemPool;
    [Inspect]
    public Transform friendInfoItemPref;

    /// <summary>
    /// Cached in Start and passed as the parent argument when rows are despawned.
    /// </summary>
    Transform poolTrans;

    [Inspect]
    public GameObject friendListScrollViewPanelGo;

    [Inspect]
    public UIGrid frinedListGrid;
    [Inspect]
    public Texture defaultProfileIcon;

    [Inspect]
    public MultigameManager mGameManager = null;

    [Inspect]
    public GameObject checkAllSpriteOn;
    [Inspect]
    public GameObject checkAllSpriteOff;

    List<FriendInfoItem> lSpawnedFriendInfoItem = new List<FriendInfoItem>();
    List<GPInfore> lGPInfore = new List<GPInfore>();
    /// <summary>
    /// Starts true to match rows that are spawned checked; SetAllCheckBox flips it before applying,
    /// so the first click unchecks all.
    /// </summary>
    bool isAllCheckOn = true;

    /// <summary>
    /// Set only by InviteFriendBtn and cleared on opening, so a plain close sends no invites.
    /// </summary>
    private bool isInviteFriend = false;

    void Start()
    {
        poolTrans = friendInfoItemPool.transform;
    }

    /// <summary>
    /// Pairs a friend with its check state; GetCheckOnPlayer reads only these entries.
    /// </summary>
    public class GPInfore
    {
        public GooglePlayerTemplate gpt;
        public bool isChecked;
    }

    void OnDestroy()
    {
        GooglePlayManager.ActionFriendsListLoaded -= OnFriendListLoaded;  // when you use events and you class is not alive it's important to unsubscribe        
    }

    protected override void OnOpenWindowBtnClicked()
    {
        base.OnOpenWindowBtnClicked();
        isInviteFriend = false;
    }

    protected override void OnOpenTweenFinish()
    {
        base.OnOpenTweenFinish();
        // The scroll view appears only after the open tween ends and hides as soon as closing
        // starts.
        friendListScrollViewPanelGo.SetActive(true);
    }

    protected override void OnCloseWindowBtnClicked()
    {
        base.OnCloseWindowBtnClicked();
        friendListScrollViewPanelGo.SetActive(false);
    }

    protected override void OnCloseTweenFinish()
    {
        base.OnCloseTweenFinish();

        // Invites go out only when the close came from InviteFriendBtn and a manager is assigned;
        // with nothing checked, SetManualMatch is not called.
        if (isInviteFriend && mGameManager)
        {
            GooglePlayerTemplate[] pList = GetCheckOnPlayer();
            if (pList.Length > 0)
            {
                mGameManager.SetManualMatch(pList);
            }
            isInviteFriend = false;
        }
    }

   
#region button click event

    void OnFriendListLoaded(GooglePlayResult result) {
		
		// Removing the handler here gives each LoadFriendsBtn press a single callback.
		GooglePlayManager.ActionFriendsListLoaded -= OnFriendListLoaded;  // when you use events and you class is not alive it's important to unsubscribe
		
		SA_StatusBar.text = "Load Friends Result:  " + result.response.ToString ();
		
		if (result.isSuccess) {

            // Every current grid child is despawned before rebuilding, so repeated loads do not
            // stack rows.
            List<Transform> oldList = frinedListGrid.GetChildList();
            for (int i = 0; i < oldList.Count; i++)
            {
                friendInfoItemPool.Despawn(oldList[i], poolTrans);
            }
            lSpawnedFriendInfoItem.Clear();
            lGPInfore.Clear();
          
            foreach (string pId in SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.friendsList) {
				
                GooglePlayerTemplate gpt = SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.GetPlayerById(pId);
                // Ids without loaded player data are skipped, so the lists can be shorter than
                // friendsList.
                if (gpt != null)
                {
                    Transform fiTrans = friendInfoItemPool.Spawn(friendInfoItemPref);
                    FriendInfoItem tempFI = fiTrans.GetComponent<FriendInfoItem>();
                    tempFI.SetItem(this, gpt, true);
                    lSpawnedFriendInfoItem.Add(tempFI);
                    lGPInfore.Add(new GPInfore { gpt = gpt, isChecked = true });
                    frinedListGrid.AddChild(fiTrans, false);
                    fiTrans.localScale = Vector3.one;
                }
            }
            // Laying out once after all rows are added.
            frinedListGrid.Reposition();
		}
	}

	public void LoadFriendsBtn() {

        SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.LoadFriends();
        // OnDestroy also removes this handler if the window goes away before a result arrives.
        GooglePlayManager.ActionFriendsListLoaded += OnFriendListLoaded;
	}

    public void ClickedCheckBox(string pId)
    {
        for (int i = 0; i < lGPInfore.Count; i++)
        {
            // Matches by playerId, toggling every entry with that id rather than stopping at the
            // first.
            if (lGPInfore[i].gpt.playerId == pId)
            {
                lGPInfore[i].isChecked = !lGPInfore[i].isChecked;
            }
        }
    }

    public void SetAllCheckBox()
    {
        isAllCheckOn = !isAllCheckOn;
        checkAllSpriteOn.SetActive(isAllCheckOn);
        checkAllSpriteOff.SetActive(!isAllCheckOn);

        // The new state reaches each spawned row through SetCheckBox; lGPInfore is not written in
        // this method.
        for (int i = 0; i < lSpawnedFriendInfoItem.Count; i++)
        {
            lSpawnedFriendInfoItem[i].SetCheckBox(isAllCheckOn);
        }
    }

    public void InviteFriendBtn()
    {
        isInviteFriend = true;
        CloseWindow();
    }

    /// <summary>
    /// Returns checked players in load order; the array is empty when nothing is loaded or checked.
    /// </summary>
    public GooglePlayerTemplate[] GetCheckOnPlayer()
    {
        List<GooglePlayerTemplate> lPlayer = new List<GooglePlayerTemplate>();
        for (int i = 0; i < lGPInfore.Count; i++)
        {
            if (lGPInfore[i].isChecked)
            {
                lPlayer.Add(lGPInfore[i].gpt);
            }
        }
        return lPlayer.ToArray();
    }

#endregion

#region Test

    /// <summary>
    /// Editor test that fills the grid with ten rows carrying null player data, leaving
    /// lSpawnedFriendInfoItem and lGPInfore untouched.
    /// </summary>
    [Inspect]
    public void TestSpawnItem()
    {
        // 지우기
        List<Transform> oldList = frinedListGrid.GetChildList();
        for (int i = 0; i < oldList.Count; i++) 
        {
            friendInfoItemPool.Despawn(oldList[i], poolTrans);
        }

        // 생성
        for (int i = 0; i < 10; i++)
        {
            Transform fiTrans = friendInfoItemPool.Spawn(friendInfoItemPref);
            FriendInfoItem tempFI = fiTrans.GetComponent<FriendInfoItem>();
            tempFI.SetItem(this, null, true);
            frinedListGrid.AddChild(fiTrans, false);
            fiTrans.localScale = Vector3.one;
        }
        frinedListGrid.Reposition();
    }

    [Inspect]
    public void TestOpenWindow()
    {
        this.OpenWindow();
    }

#endregion
}
