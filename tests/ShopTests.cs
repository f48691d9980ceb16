// The character shop, and the coin shop with the no-ads item.
using UnityEngine;
using Xunit;

public class ShopTests
{
    /// <summary>
    /// Path prefix of the shop's item slots, which are named Item0, Item1 and so on.
    /// </summary>
    const string Grid = "UI Root/ShopWindow/ScrollView/Grid/";

    /// <summary>
    /// Gives the shader name of the cached material on the first child under a spot, which tells
    /// the menu look of a model from its run look.
    /// </summary>
    static string Shader(Transform spot) { return spot.GetChild(0).GetComponent<CatchedMaterial>().catchedMaterial.shader.name; }

    [Fact]
    public void CharacterShopBuysOrOffersCoinsSelectsAndKeepsItAll()
    {
        Game.Start();
        // 150 coins falls short of Item2's 200 but is enough for Item1.
        Game.Find<GameDataManager>("GameDataManager").coin = 150;
        Game.Run("tap UI Root/MenuUI/ShopBtn", "wait 1");
        // Item0 shows no buy button in a fresh game, so it is owned from the start.
        Assert.False(Game.Active(Grid + "Item0/BuyBtn"));
        Assert.Equal("200", Game.Text(Grid + "Item2/Price/PriceLbl"));

        Game.Run("tap " + Grid + "Item2/BuyBtn", "wait 0.5");
        Assert.Equal("Not enough coins. Please charge coins.", Game.Text("UI Root/ConfirmWindow/ContentLbl"));
        Game.Run("tap UI Root/ConfirmWindow/YesBtn", "wait 0.5");
        Assert.True(Game.Active("UI Root/CoinShopWindow"));
        Game.Run("tap UI Root/CoinShopWindow/CoinShopCloseBtn", "wait 0.5");

        // Buying Item1 takes the coins from 150 to 50, so it costs 100, and its buy button gives
        // way to the check mark.
        Game.Run("tap " + Grid + "Item1/BuyBtn", "wait 0.2");
        Assert.Equal("50", Game.Text("UI Root/CoinLbl"));
        Assert.False(Game.Active(Grid + "Item1/BuyBtn"));
        Assert.True(Game.Active(Grid + "Item1/CheckMark"));
        // Tapping Item0 and then Item1 leaves Item1 as the selection; Escape then closes the shop.
        Game.Run("tap " + Grid + "Item0", "tap " + Grid + "Item1", "key Escape", "wait 1");
        Assert.False(Game.Active("UI Root/ShopWindow"));

        MyCharacterController hero = Object.FindObjectOfType<MyCharacterController>();
        Transform icon = GameObject.Find("UI Root/MenuUI/CharacterIcon").transform;
        Assert.StartsWith("Runner", icon.GetChild(0).name);
        Assert.StartsWith("Runner", hero.characterSpawnPos.GetChild(0).name);
        // The same model uses Unlit/Texture in the menu and switches to the curved-world shader
        // once a run starts.
        Assert.Equal("Unlit/Texture", Shader(hero.characterSpawnPos));
        Game.Play();
        Assert.Equal("VacuumShaders/Curved World/Unlit", Shader(hero.characterSpawnPos));

        // After a reload that keeps saves, the coins, the ownership and the selection all come
        // back; Item0 has no check mark because Item1 is selected.
        Game.Start(keepSaves: true);
        Game.Run("tap UI Root/MenuUI/ShopBtn", "wait 1");
        Assert.Equal("50", Game.Text("UI Root/CoinLbl"));
        Assert.StartsWith("Runner", GameObject.Find("UI Root/MenuUI/CharacterIcon").transform.GetChild(0).name);
        Assert.False(Game.Active(Grid + "Item1/BuyBtn"));
        Assert.True(Game.Active(Grid + "Item1/CheckMark"));
        Assert.False(Game.Active(Grid + "Item0/CheckMark"));
    }

    [Fact]
    public void CoinShopShowsBillingPricesFailsUnpaidAndGrantsWhenPaid()
    {
        Game.Start();
        Game.Run("tap UI Root/MenuUI/CoinShopBtn", "wait 0.5");
        // Until TestPays is set, billing calls fail, so neither the coin pack nor no-ads is
        // granted and the coins stay at 0.
        string log = Game.Run("tap UI Root/CoinShopWindow/Coin3Btn", "tap UI Root/CoinShopWindow/NoAdsItemBtn", "wait 0.2");
        Assert.Contains("AndroidMessage.Create(Item Purchase Failed", log);
        Assert.Equal("0", Game.Text("UI Root/CoinLbl"));
        Assert.True(Game.Active("UI Root/MenuUI/NoAdsBtn"));

        AndroidInAppPurchaseManager.TestPays = true;
        // Starting from 0, the two packs together bring the coins to 2000.
        Game.Run("tap UI Root/CoinShopWindow/Coin1Btn", "wait 0.2", "tap UI Root/CoinShopWindow/Coin2Btn", "wait 0.2");
        Assert.Equal("2000", Game.Text("UI Root/CoinLbl"));
        Game.Run("tap UI Root/CoinShopWindow/NoAdsItemBtn", "wait 0.2");
        Assert.False(Game.Active("UI Root/MenuUI/NoAdsBtn"));
        Assert.False(Game.Active("UI Root/MenuUI/MoreGameBtn"));
        Game.Run("key Escape", "wait 0.5");
        // Four returns to the menu; with no-ads bought, none of them logs ShowInterstitialAd.
        for (int i = 0; i < 4; i++)
        {
            Game.Play();
            Game.Run("tap UI Root/PlayUI/PauseBtn", "wait 0.5", "tap UI Root/PauseMenu/ToMenuBtn", "wait 2");
        }
        Assert.DoesNotContain("ShowInterstitialAd", Game.Log);

        Game.Start(keepSaves: true);
        Assert.Equal("2000", Game.Text("UI Root/CoinLbl"));
        Assert.False(Game.Active("UI Root/MenuUI/NoAdsBtn"));
        Assert.False(Game.Active("UI Root/MenuUI/MoreGameBtn"));
        // After a reload, the saved no-ads state also stops the interstitial from being loaded at
        // all.
        Assert.DoesNotContain("LoadInterstitialAd", Game.Log);
    }
}
