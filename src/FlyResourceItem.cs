/*
 * Flies one resource popup between a requesting transform and the manager's gems or hint counter.
 * SetItem marks it busy, sets the label, picks the endpoints by direction, restarts both tweens
 * and shows it. When the transform tween finishes, it reports to the manager, hides itself and
 * becomes ready again.
 */
using UnityEngine;

public class FlyResourceItem : MonoBehaviour {
	public TweenTransform tweenTrans;
	public TweenPosition tweenPos;
	public UILabel lbl;
	[HideInInspector]
	public int resourceAmount;

    public UnblockCandyResourceType rType;
	
	[HideInInspector]
	public Transform mTrans;
	[HideInInspector]
	public GameObject mGo;

    public bool isAdd;

    public bool isReady = true;
	
	void Awake () {
		mTrans = transform;
		mGo = gameObject;
	}
	
	void Start () {
		tweenTrans.AddOnFinished (OnFinishTweenTrans);
        mGo.SetActive (false);
	}

	public void SetItem(bool isAdd, Transform requestPos, int resourceAmount)
	{
        isReady = false;

        this.isAdd = isAdd;
        lbl.text = resourceAmount.ToString();

		this.resourceAmount = resourceAmount;

		// Adding flies from the request to the counter. Removing flies the other way. Other types
		// keep the previous endpoint.
		if (isAdd)
		{
			tweenTrans.from = requestPos;
			if (rType == UnblockCandyResourceType.Gems)
				tweenTrans.to = FlyResourceItemManager.Instance.diamondPos;
			else if (rType == UnblockCandyResourceType.Hint)
				tweenTrans.to = FlyResourceItemManager.Instance.hintPos;
		}
		else
		{
			tweenTrans.to = requestPos;
			if (rType == UnblockCandyResourceType.Gems)
				tweenTrans.from = FlyResourceItemManager.Instance.diamondPos;
			else if (rType == UnblockCandyResourceType.Hint)
				tweenTrans.from = FlyResourceItemManager.Instance.hintPos;
		}
		
		tweenTrans.ResetToBeginning ();
		tweenTrans.PlayForward ();

		tweenPos.ResetToBeginning ();
		// Random.Range(0, 2) yields 0 or 1, so each direction has even odds.
		tweenPos.Play (Random.Range (0, 2) == 0);
        mGo.SetActive(true);
	}
	
	/// <summary>
	/// Registered in Start. The manager is told before the item hides.
	/// </summary>
	void OnFinishTweenTrans()
	{
        FlyResourceItemManager.Instance.FlyResourceItemTweenFinish(this);
        mGo.SetActive(false);

        isReady = true;
	}
}
