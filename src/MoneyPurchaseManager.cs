/*
 * Runs the Google Play in-app store for three coin packs and a no-ads item. Start registers the
 * four product IDs, hooks the billing events and loads the store; after setup succeeds, product
 * details are fetched, price labels are filled and any owned items are consumed. Each successful
 * purchase of a known SKU is consumed at once, and only the consume callback grants the reward: it
 * adds the pack's coin count or sets the no-ads flag in GameDataManager. Buy methods play a click
 * sound, start the purchase and send an analytics event.
 */
using SA.Common.Pattern;
using UnityEngine;

public class MoneyPurchaseManager : Singleton<MoneyPurchaseManager>
{
	/// <summary>
	/// Coins granted per pack, set in the inspector and added when the pack's consume succeeds.
	/// </summary>
	public int coin_1_ItemNum;
	public int coin_2_ItemNum;
	public int coin_3_ItemNum;
	public WindowTweenManager purchaseWindow;
	public const string CoinItem_1_PID = "new_coin_item_1_pid";
	public const string CoinItem_2_PID = "new_coin_item_2_pid";
	public const string CoinItem_3_PID = "new_coin_item_3_pid";
	public const string NoAdsItem_PID = "new_no_ads_pid";
	public UILabel coin_1_ItemCostLbl;
	public UILabel coin_2_ItemCostLbl;
	public UILabel coin_3_ItemCostLbl;
	public UILabel noAds_ItemCostLbl;

	/// <summary>
	/// Set true once product details have loaded successfully.
	/// </summary>
	private bool _isInited;
	private GameDataManager gDataManager;
	private AdsMobManager adsManager;

	enum PurchaseMode { None, Star, Coin}

	PurchaseMode curMode;
	void Start()
	{
		gDataManager = Singleton<GameDataManager>.Instance;
		adsManager = Singleton<AdsMobManager>.Instance;

		AndroidInAppPurchaseManager.Instance.AddProduct(CoinItem_1_PID);
		AndroidInAppPurchaseManager.Instance.AddProduct(CoinItem_2_PID);
		AndroidInAppPurchaseManager.Instance.AddProduct(CoinItem_3_PID);
		AndroidInAppPurchaseManager.Instance.AddProduct(NoAdsItem_PID);

		AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
		AndroidInAppPurchaseManager.ActionProductConsumed += OnProductConsumed;
		AndroidInAppPurchaseManager.ActionBillingSetupFinished += ActionBillingSetupFinished;


		// LoadStore starts billing setup, whose result arrives in ActionBillingSetupFinished.
		AndroidInAppPurchaseManager.Instance.LoadStore();
	}

	private void purchase(string SKU)
	{
		AndroidInAppPurchaseManager.Instance.Purchase(SKU);
	}

	private void consume(string SKU)
	{
		AndroidInAppPurchaseManager.Instance.Consume(SKU);
	}

	/// <summary>
	/// Called on a successful purchase: each known SKU, the no-ads one included, is consumed right
	/// away, so rewards come only from OnProcessingConsumeProduct; unknown SKUs are ignored.
	/// </summary>
	void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase)
	{
		switch (purchase.SKU)
		{
			case CoinItem_1_PID:
				consume(CoinItem_1_PID);
				break;
			case CoinItem_2_PID:
				consume(CoinItem_2_PID);
				break;
			case CoinItem_3_PID:
				consume(CoinItem_3_PID);
				break;
			case NoAdsItem_PID:
				consume(NoAdsItem_PID);
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Grants the reward for a consumed product; for example, a consumed second coin pack adds
	/// coin_2_ItemNum to gDataManager.coin.
	/// </summary>
	void OnProcessingConsumeProduct(GooglePurchaseTemplate purchase)
	{
		switch (purchase.SKU)
		{
			case CoinItem_1_PID:
				gDataManager.coin += coin_1_ItemNum;
				break;
			case CoinItem_2_PID:
				gDataManager.coin += coin_2_ItemNum;
				break;
			case CoinItem_3_PID:
				gDataManager.coin += coin_3_ItemNum;
				break;
			case NoAdsItem_PID:
				gDataManager.isNoAdsItem = true;
				break;
			default:
				break;
		}
	}

	void OnProductPurchased(BillingResult result)
	{
		if (result.isSuccess)
		{
			OnProcessingPurchasedProduct(result.purchase);
		}
		else
		{
			// Shows the billing response code and message in a native dialog; nothing is granted.
			AndroidMessage.Create("Item Purchase Failed", result.response + " " + result.message);
		}
	}

	void OnProductConsumed(BillingResult result)
	{
		if (result.isSuccess)
		{
			OnProcessingConsumeProduct(result.purchase);
		}
		else
		{
			AndroidMessage.Create("Item Cousume Failed", result.response + " " + result.message);
		}
	}

	void ActionBillingSetupFinished(BillingResult result)
	{
		// Unsubscribes itself so setup is handled once; if setup failed, no product details are
		// requested.
		AndroidInAppPurchaseManager.ActionBillingSetupFinished -= ActionBillingSetupFinished;
		
		if (result.isSuccess)
		{
			AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinised;
			AndroidInAppPurchaseManager.Instance.RetrieveProducDetails();
		}
	}

	void OnRetrieveProductsFinised(BillingResult result)
	{
		// Also a one-shot handler; the store counts as initialized only if retrieval succeeded.
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetrieveProductsFinised;

		if (result.isSuccess)
		{
			UpdateStoreData();

			_isInited = true;
		}
	}

	/// <summary>
	/// Fills each price label with the inventory's localized price, then consumes any item the
	/// inventory still marks as purchased, so a purchase left unconsumed earlier is granted now
	/// through the consume callback.
	/// </summary>
	void UpdateStoreData()
	{
		foreach (GoogleProductTemplate p in AndroidInAppPurchaseManager.Instance.Inventory.Products)
		{
			if (p.SKU.Equals(CoinItem_1_PID))
			{
				coin_1_ItemCostLbl.text = p.LocalizedPrice;
			}
			else if (p.SKU.Equals(CoinItem_2_PID))
			{
				coin_2_ItemCostLbl.text = p.LocalizedPrice;
			}
			else if (p.SKU.Equals(CoinItem_3_PID))
			{
				coin_3_ItemCostLbl.text = p.LocalizedPrice;
			}
			else if (p.SKU.Equals(NoAdsItem_PID))
			{
				noAds_ItemCostLbl.text = p.LocalizedPrice;
			}
		}

		if (AndroidInAppPurchaseManager.Instance.Inventory.IsProductPurchased(CoinItem_1_PID))
		{
			consume(CoinItem_1_PID);
		}
		if (AndroidInAppPurchaseManager.Instance.Inventory.IsProductPurchased(CoinItem_2_PID))
		{
			consume(CoinItem_2_PID);
		}
		if (AndroidInAppPurchaseManager.Instance.Inventory.IsProductPurchased(CoinItem_3_PID))
		{
			consume(CoinItem_3_PID);
		}
		if (AndroidInAppPurchaseManager.Instance.Inventory.IsProductPurchased(NoAdsItem_PID))
		{
			consume(NoAdsItem_PID);
		}
	}

	public void OpenCoinPurchaseWindow()
	{
		purchaseWindow.OpenWindow();
	}
	public void CloseCoinPurchaseWindow()
	{
		purchaseWindow.CloseWindow();
	}

	/// <summary>
	/// Each Buy method plays the click sound, starts the purchase flow for its SKU and logs an
	/// analytics event; the reward arrives later through the purchase and consume callbacks.
	/// </summary>
	public void BuyCoinItem_1()
	{
		Singleton<MySoundManager>.Instance.SoundEffect(SEffectType.Click_1);
		purchase(CoinItem_1_PID);
		Singleton<AndroidGoogleAnalytics>.Instance.SendEvent(MasterGameManager.GameName + "Coin Shop", "Buy", "1 Item");
	}
	public void BuyCoinItem_2()
	{
		Singleton<MySoundManager>.Instance.SoundEffect(SEffectType.Click_1);
		purchase(CoinItem_2_PID);
		Singleton<AndroidGoogleAnalytics>.Instance.SendEvent(MasterGameManager.GameName + "Coin Shop", "Buy", "2 Item");
	}
	public void BuyCoinItem_3()
	{
		Singleton<MySoundManager>.Instance.SoundEffect(SEffectType.Click_1);
		purchase(CoinItem_3_PID);
		Singleton<AndroidGoogleAnalytics>.Instance.SendEvent(MasterGameManager.GameName + "Coin Shop", "Buy", "3 Item");
	}
	public void BuyNoAdsItem()
	{
		Singleton<MySoundManager>.Instance.SoundEffect(SEffectType.Click_1);
		purchase(NoAdsItem_PID);
		Singleton<AndroidGoogleAnalytics>.Instance.SendEvent(MasterGameManager.GameName + "PurchaseManager", "Buy", "BuyNoAdsItem");
	}
}
