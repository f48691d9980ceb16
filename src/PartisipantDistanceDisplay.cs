/*
 * Keeps a fixed set of label slots showing other players' names, distances and death marks, in
 * parallel arrays indexed by slot. GetEmptyIndex claims the first free slot, or returns 999 when
 * all are used. DeActiveLbl frees one slot and hides the whole display once no slot is in use.
 */
using UnityEngine;

public class PartisipantDistanceDisplay : MonoBehaviour {
    [SerializeField] private GameObject[] lblGos;
    [SerializeField] private UILabel[] otherPlayerNameLbl;
    [SerializeField] private UILabel[] distanceLbl;
    [SerializeField] private UITweener[] lblTweens;
    [SerializeField] private GameObject[] deathMark;
    private bool[] isUseFlag;

    [SerializeField] private GameObject rootGo;

    private void Start()
    {
        // The slot count comes from the name labels, so the other arrays must be at least as long.
        isUseFlag = new bool[otherPlayerNameLbl.Length];
        for (int i = 0; i < isUseFlag.Length; i++)
        {
            isUseFlag[i] = false;
        }
    }

    public void SetNameLbl(int lblIndex, string playerName)
    {
        // Only the upper bound is checked, which also rejects the 999 returned when no slot is
        // free.
        if (lblIndex >= otherPlayerNameLbl.Length)
        {
            return;
        }

        otherPlayerNameLbl[lblIndex].text = playerName;
    }

    public void SetDistance(int lblIndex, int distance)
    {
        if (lblIndex >= otherPlayerNameLbl.Length)
        {
            return;
        }

        // The tween restarts on every update so each new distance is highlighted.
        lblTweens[lblIndex].ResetToBeginning();
        lblTweens[lblIndex].PlayForward();
        distanceLbl[lblIndex].text = distance.ToString();
    }

    public void DeActiveLbl(int lblIndex)
    {
        if (lblIndex >= otherPlayerNameLbl.Length)
        {
            return;
        }

        lblGos[lblIndex].SetActive(false);
        isUseFlag[lblIndex] = false;
        deathMark[lblIndex].SetActive(false);

        // The whole display is hidden only when no slot is still in use.
        bool allSlotsFree = true;
        for (int i = 0; i < isUseFlag.Length; i++)
        {
            if (isUseFlag[i])
            {
                allSlotsFree = false;
                break;
            }
        }

        if (allSlotsFree)
        {
            SetActivteDisplay(false);
        }
    }

    public int GetEmptyIndex()
    {
        for (int i = 0; i < isUseFlag.Length; i++)
        {
            if (!isUseFlag[i])
            {
                // The claimed slot is marked and shown with its death mark cleared.
                isUseFlag[i] = true;
                lblGos[i].SetActive(true);
                deathMark[i].SetActive(false);
                return i;
            }
        }

        return 999;
    }

    public void SetDeathMark(int index, bool isDeath) {
        if(index >= deathMark.Length) {
            return;
        }

        deathMark[index].SetActive(isDeath);
    }

    public void SetActivteDisplay(bool b)
    {
        // Hiding also frees every slot; showing only turns on the root, and slots stay hidden
        // until claimed.
        if (!b)
        {
            for (int i = 0; i < lblGos.Length; i++)
            {
                lblGos[i].SetActive(false);
                isUseFlag[i] = false;
                deathMark[i].SetActive(false);
            }
        }
        rootGo.SetActive(b);
    }

}
