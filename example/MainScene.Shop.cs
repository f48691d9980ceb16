// The start's "Main Scene", character shop: the scroll view's centred grid with one PlayerShopItem row per character
// (preview spot, buy button with its price, check mark; tapping the row selects it).
using UnityEngine;
using static Scenes;

public static partial class MainScene
{
    static void BuildShop()
    {
        Add<UIPanel>(shopScrollView).clipping = UIDrawCall.Clipping.SoftClip;
        Add<UIScrollView>(shopScrollView).movement = UIScrollView.Movement.Horizontal;
        GameObject grid = Obj("Grid", shopScrollView);
        Add<UIGrid>(grid).cellWidth = 300;
        Add<UICenterOnChild>(grid);
        for (int i = 0; i < shop.playerItems.Length; i++)
        {
            GameObject row = Button("Item" + i, grid, 0, 0);
            PlayerShopItem item = Add<PlayerShopItem>(row);
            EventDelegate.Add(row.GetComponent<UIButton>().onClick, item.SelectItemBtn);
            GameObject price = Obj("Price", row, 0, -150);
            Sprite("CoinIcon", price, "coin", -60, 0);
            Set(item, "pShopManager", shop);
            Set(item, "itemSpawnPos", Obj("SpawnPos", row).transform);
            Set(item, "BuyBtn", Button("BuyBtn", row, 0, -250, item.BuyItemBtn));
            Set(item, "pricelblGo", price);
            Set(item, "PriceLbl", Label("PriceLbl", price, ""));
            Set(item, "checkMark", Sprite("CheckMark", row, "check", 100, 100).gameObject);
            Set(item, "itemIndex", i);
            shop.lPlayerShopItems.Add(item);
        }
    }
}
