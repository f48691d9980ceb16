/*
 * One entry in the character shop. Start waits until the end of the first frame, shows the check
 * mark if this item is selected, and then runs OnEnable. OnEnable, on each later enable too,
 * refreshes the buy button and price from the purchase state and places a preview model from the
 * manager under itemSpawnPos. The buy and select buttons forward to PlayerShopManager, and the
 * check mark follows OnChangePlayerIndex.
 */
using PersonalSettingsSpace;
using System.Collections;
using UnityEngine;

public class PlayerShopItem : MonoBehaviour {    
    [SerializeField] private PlayerShopManager pShopManager;
    [SerializeField] private Transform itemSpawnPos;
    [SerializeField] private GameObject BuyBtn;
    [SerializeField] private GameObject pricelblGo;
    [SerializeField] private UILabel PriceLbl;
    [SerializeField] private GameObject checkMark;
    [SerializeField] private int itemIndex;
    public bool isBuyItem = false;
    private bool isSelectedItem = false;
    /// <summary>
    /// Until Start has finished, OnEnable does nothing, so Start calls it itself once.
    /// </summary>
    private bool isStart = false;
        
    private GameObject ownGo;
    private Transform ownTrans;

    private void Awake()
    {
        PlayerShopManager.OnChangePlayerIndex += OnChangeCharacter;
        ownGo = gameObject;
        ownTrans = transform;
    }

    private IEnumerator Start()
    {
        yield return new WaitForEndOfFrame();

        isSelectedItem = (pShopManager.selectedCharacterIndex == itemIndex);
        checkMark.SetActive(isSelectedItem);

        isStart = true;

        OnEnable();
    }

    private void OnEnable() {
        if (!isStart) return;

        SetBtn(pShopManager.purchasedCharacter[itemIndex]);
        // The price is shown only while the item is not owned.
        if (!isBuyItem) PriceLbl.text = pShopManager.playerItems[itemIndex].price.ToString();

        Transform playerItem = pShopManager.GetCharacterItem(itemIndex, true);

        if (playerItem) {
            playerItem.parent = itemSpawnPos;
            playerItem.localScale = Vector3.one;
            playerItem.localPosition = Vector3.zero;

            SetCharacterAnimation cAnim = playerItem.GetComponent<SetCharacterAnimation>();

            if (cAnim) {
                cAnim.SetAnimation(SetCharacterAnimation.AnimationType.Idle_Random);
            }
        }
    }

    private void OnChangeCharacter(int index)
    {
        isSelectedItem = (index == itemIndex);
        checkMark.SetActive(isSelectedItem);
    }

    private void SetBtn(bool _isBuyItem)
    {
        isBuyItem = _isBuyItem;

        BuyBtn.SetActive(!_isBuyItem);
        pricelblGo.SetActive(!_isBuyItem);
    }

    public void DespawnItem() {
    }

    public void BuyItemBtn()
    {
        if (isBuyItem)
        {
            return;
        }

        // The button state follows the result of BuyItem, so a failed purchase leaves the buy
        // button showing.
        SetBtn(pShopManager.BuyItem(itemIndex));
    }

    public void SelectItemBtn()
    {
        // Only owned items can be selected.
        if (!isBuyItem)
        {
            return;
        }

        pShopManager.SelectItem(itemIndex);
    }

    public void CenterOnPanel()
    {
        UICenterOnChild center = NGUITools.FindInParents<UICenterOnChild>(ownGo);
        UIPanel panel = NGUITools.FindInParents<UIPanel>(ownGo);

        // A UICenterOnChild parent is used if present; otherwise a clipped panel is sprung so this
        // item lands at the panel's origin.
        if (center != null)
        {
            if (center.enabled) center.CenterOn(ownTrans);
        }
        else if (panel != null && panel.clipping != UIDrawCall.Clipping.None)
        {
            UIScrollView scrollView = panel.GetComponent<UIScrollView>();

            // Negating the item's position in panel space gives the panel position that brings the
            // item to the centre.
            Vector3 offset = -panel.cachedTransform.InverseTransformPoint(ownTrans.position);

            // An axis the scroll view cannot move keeps the panel's current value.
            if (!scrollView.canMoveHorizontally)
            {
                offset.x = panel.cachedTransform.localPosition.x;
            }

            if (!scrollView.canMoveVertically)
            {
                offset.y = panel.cachedTransform.localPosition.y;
            }

            SpringPanel.Begin(panel.cachedGameObject, offset, 6f);
        }
    }
}

/// <summary>
/// Pairs a character prefab with its price; the shop item reads the price through
/// playerItems[itemIndex].
/// </summary>
[System.Serializable]
public class PlayerItem
{
    public Transform playerPrefab;
    public int price;
}
