/*
 * Shows the coin and star counts from GameDataManager on whichever of the two labels are assigned.
 * It refreshes the text each time the object is enabled and listens to change events for live
 * updates. Each event is subscribed in Start and removed in OnDestroy under the same null checks.
 */
using UnityEngine;
using SA.Common.Pattern;


/// <summary>
/// game data manager ( retrieve score ) 
/// </summary>
public class RetrieveGameData : MonoBehaviour {

	[SerializeField]
		private UILabel coinLbl;
		[SerializeField]
		private UILabel starLbl;

		private GameDataManager gdManager;



		bool isStart;

		// Use this for initialization
		void Awake () 
		{
		        gdManager = Singleton<GameDataManager>.Instance;    
		}

		void Start()
		{
		        
		        if (coinLbl != null)
		        {
		                // add event method 
		                GameDataManager.OnChangeCoin += OnChangeCoin;
		        }
		        
		        if (starLbl != null)
		        {
		                GameDataManager.OnChangeStar += OnChangeStar;
		        }

		        // Unity calls OnEnable before Start, so the first OnEnable skips the refresh and
		        // Start runs it once after the handlers are attached.
		        isStart = true;

		        OnEnable();
		}

		void OnEnable()
		{
		        // start get game data. by instance
		        if (isStart == true)
		        {

		                if (coinLbl != null)
		                {
		                        coinLbl.text = gdManager.coin.ToString();
		                }

		                if (starLbl != null)
		                {
		                        starLbl.text = gdManager.star.ToString();
		                }
		        }
		        
		        

		}

		void OnDestroy ()
		{
		        
		        // Mirrors the checks in Start, so only handlers that were added are removed.
		        if (coinLbl != null)
		        {
		                GameDataManager.OnChangeCoin -= OnChangeCoin;
		        }

		        if (starLbl != null)
		        {
		                GameDataManager.OnChangeStar -= OnChangeStar;
		        }
		        
		}

		void OnChangeCoin(int coin)
		{
		        if (coinLbl != null)
		        {
		                coinLbl.text = coin.ToString();
		        }

		}
		
		void OnChangeStar(int star)
		{
                        if (starLbl != null)
                        {
                                starLbl.text = star.ToString();
                        }
		}
}
