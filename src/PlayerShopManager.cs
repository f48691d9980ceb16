/*
 * Keeps the character shop: which characters are owned, which one is selected, the preview models
 * spawned from a pool, and the opening and closing of the shop window. Owned flags and the
 * selected index are stored with ES2 under two tags, which Awake rewrites before any load or save.
 * Awake loads or creates the owned list. Start restores the selection at the end of the first
 * frame. The selectedCharacterIndex setter swaps the preview icon, saves and raises
 * OnChangePlayerIndex. CatchedMaterials from SpawnIcon and GetCharacterItem are tracked so
 * SetCharacterMaterial can switch all their shaders at once.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using SA.Common.Pattern;
using PathologicalGames;
using System;

public class PlayerShopManager : Singleton<PlayerShopManager> {

    public GameObject shopWindowRoot;
    public GameObject scrollviewPanel;

    public UITweener shopWindowTweener;

    [SerializeField]
    Transform selectedCharacterIconSpawnPos;
    Transform spawnedCharacterIcon;

    public SpawnPool playerPool;
    Transform playerPoolTrans;

    public PlayerItem[] playerItems;

    public List<PlayerShopItem> lPlayerShopItems;

    public bool isShopOpen { get; private set; }

    /// <summary>
    /// Holds one owned flag per playerItems entry, at the same index. Awake and CheckValidate make
    /// it at least as long as playerItems.
    /// </summary>
    [HideInInspector]
    public List<bool> purchasedCharacter = new List<bool>();

    GameDataManager gDataManager;
    ConfirmWindowManager cfManager;
    BackKeyManager bkManager;

    SaveConfig sConfig;

    /// <summary>
    /// -1 means nothing is chosen yet, so the first assignment of 0 in Start counts as a change and
    /// spawns an icon.
    /// </summary>
    private int _selectedCharacterIndex = -1;

    MenuController menuController;

    /// <summary>
    /// Starts as an empty handler so the setter and Start can raise it with no subscriber.
    /// </summary>
    public static Action<int> OnChangePlayerIndex = (int a) => { return; };

    public int selectedCharacterIndex
    {
        get { return _selectedCharacterIndex; }
        // On a new index the old icon goes back to the pool before the new one spawns. The save
        // and the event happen on every assignment, even an equal one.
        private set
        {
            if (_selectedCharacterIndex != value)
            {
                if(spawnedCharacterIcon)
                {
                    DespawnPlayerItem(spawnedCharacterIcon);
                }
                
                SpawnIcon(value);
            }
            _selectedCharacterIndex = value;
            ES2.Save(_selectedCharacterIndex, sTagSelectedItem);
            OnChangePlayerIndex(value);
        }
    }


	void Awake () 
    {
        menuController = Singleton<MenuController>.Instance;
        bkManager = Singleton<BackKeyManager>.Instance;
        cfManager = Singleton<ConfirmWindowManager>.Instance;
        gDataManager = Singleton<GameDataManager>.Instance;
        sConfig = Singleton<SaveConfig>.Instance;

        // The tags are rewritten first, because every ES2 call below uses them.
        sTagplayerItem = sConfig.MakeTagDefaultFileName_DefaultPass(sTagplayerItem);
        sTagSelectedItem = sConfig.MakeTagDefaultFileName_DefaultPass(sTagSelectedItem);

        // init.
        if (ES2.Exists(sTagplayerItem))
        {
            purchasedCharacter = ES2.LoadList<bool>(sTagplayerItem);
        }
        else
        {
            // With no save yet, the first character starts owned and the rest locked. For example,
            // 4 items give true, false, false, false.
            purchasedCharacter.Add(true);
            for (int i = 1; i < playerItems.Length; i++)
            {
                purchasedCharacter.Add(false);
            }
            ES2.Save(purchasedCharacter, sTagplayerItem);
        }

        CheckValidate();
        playerPoolTrans = playerPool.transform;

	}

    /// <summary>
    /// The shaders are looked up before the wait, so they are set before this method spawns its
    /// first icon.
    /// </summary>
    IEnumerator Start()
    {
        characterCurvedWorldShader = Shader.Find("VacuumShaders/Curved World/Unlit");
        characterNormalShader = Shader.Find("Unlit/Texture");

        yield return new WaitForEndOfFrame();

        if (ES2.Exists(sTagSelectedItem))
        {

            // A saved index goes straight into the field, which skips the setter's save, so the
            // icon spawn and the event are repeated by hand.
            _selectedCharacterIndex = ES2.Load<int>(sTagSelectedItem);

            SpawnIcon(_selectedCharacterIndex);
            OnChangePlayerIndex(_selectedCharacterIndex);

        }
        else
        {
            // On the first run, 0 differs from -1, so the setter spawns the icon, saves 0 and
            // raises the event.
            selectedCharacterIndex = 0;
        }

        shopWindowRoot.SetActive(false);
    }

    /// <summary>
    /// A saved list longer than playerItems is left as it is. For example, 3 saved flags and 5
    /// items add two false entries and save the list.
    /// </summary>
    void CheckValidate()
    {
        if (playerItems.Length > purchasedCharacter.Count)
        {
            for (int i = purchasedCharacter.Count; i < playerItems.Length; i++)
            {
                purchasedCharacter.Add(false);
            }
            ES2.Save(purchasedCharacter, sTagplayerItem);
        }
    }

    /// <summary>
    /// Each icon gets the normal shader and joins the tracked materials, so SetCharacterMaterial
    /// reaches it until DespawnPlayerItem drops it.
    /// </summary>
    void SpawnIcon(int index)
    {
        spawnedCharacterIcon = playerPool.Spawn(playerItems[index].playerPrefab);
        spawnedCharacterIcon.parent = selectedCharacterIconSpawnPos;
        spawnedCharacterIcon.localPosition = Vector3.zero;
        spawnedCharacterIcon.localScale = Vector3.one;
        spawnedCharacterIcon.localRotation = Quaternion.identity;

        var cm = spawnedCharacterIcon.GetComponent<CatchedMaterial>();
        cm.catchedMaterial.shader = characterNormalShader;
        lSpawnedCharacterMaterial.Add(cm);
    }

    /// <summary>
    /// Returns true only when the balance covers the price. For example, 120 coins and a price of
    /// 100 mark the item owned, save the list, leave 20 coins and select the item. With too few
    /// coins nothing changes, and a confirm window offers to buy coins.
    /// </summary>
    public bool BuyItem(int index)
    {
        bool isPurchased = false;

        if (gDataManager.coin >= playerItems[index].price)
        {
            purchasedCharacter[index] = true;
            ES2.Save(purchasedCharacter, sTagplayerItem);


            gDataManager.coin -= playerItems[index].price;

            isPurchased = true;

            Singleton<AndroidGoogleAnalytics>.Instance.SendEvent(MasterGameManager.GameName + "Crossy PlayerShop", "BuyItem", index.ToString());

            SelectItem(index);
        }
        else
        {
            cfManager.ActivateWindow(ConfirmWindowEvent, Localization.Get("Chargecoins"));
            isPurchased = false;
        }

        return isPurchased;
    }

    /// <summary>
    /// A yes opens the coin purchase window; a no does nothing.
    /// </summary>
    void ConfirmWindowEvent(bool isOk)
    {
        if( isOk )
        {
            Singleton<MoneyPurchaseManager>.Instance.OpenCoinPurchaseWindow();
        }
    }

    public void SelectItem(int index)
    {
        selectedCharacterIndex = index;
        Singleton<AndroidGoogleAnalytics>.Instance.SendEvent(MasterGameManager.GameName + "Crossy PlayerShop", "SelectItem", index.ToString());
    }

    /// <summary>
    /// when game play character. 
    /// </summary>
    public Transform GetCurCharacter()
    {
        // This spawn is not added to the tracked materials, so SetCharacterMaterial does not
        // change its shader.
        Transform newPlayer = playerPool.Spawn(playerItems[_selectedCharacterIndex].playerPrefab);

        if(!newPlayer)
        { 
            return null; 
        }

        return newPlayer;
    }

    /// <summary>
    /// Get the same item of playeritems list.
    /// caution! if parmeter isAddSpawnedList true, it must be Despawn to close shop.
    /// </summary>
    /// <param name="index">playeritem index</param>
    /// <param name="isAddSpawnedList">true : use this function in shop, 
    ///                                false : use this function in playing game.</param>
    public Transform GetCharacterItem(int index, bool isAddSpawnedList ) 
    {
        Transform newPlayer = playerPool.Spawn(playerItems[index].playerPrefab);

        if (!newPlayer)
        {
            return null;
        }

        // The Contains check keeps CloseShop from despawning one transform twice. The material is
        // tracked in both modes.
        if(isAddSpawnedList && !shopItemSpawnedList.Contains(newPlayer))
        {
            shopItemSpawnedList.Add(newPlayer);
        }

        lSpawnedCharacterMaterial.Add(newPlayer.GetComponent<CatchedMaterial>());

        return newPlayer;
    }

    public void DespawnPlayerItem(Transform spawnedItem)
    {
        // Items the pool does not report as spawned are ignored. A despawned item returns under
        // the pool's transform, and its material entries are dropped by matching mTrans.
        if (playerPool.IsSpawned(spawnedItem))
        {
            playerPool.Despawn(spawnedItem, playerPoolTrans);

            for (int i = 0; i < lSpawnedCharacterMaterial.Count; i++)
            {
                if (lSpawnedCharacterMaterial[i].mTrans == spawnedItem)
                {
                    lSpawnedCharacterMaterial.RemoveAt(i);
                }
            }
        }
    }


    /// <summary>
    /// isShopOpen stays false here and turns true only when TweenFinish flips it. Until then back
    /// steps are blocked, so CloseShop also returns early during the tween.
    /// </summary>
    public void OpenShop()
    {
        if( isShopOpen || bkManager.isBlockBackStep )
        {
            return;
        }

        SA.Common.Pattern.Singleton<MySoundManager>.Instance.SoundEffect(SEffectType.Click_1);
        SA.Common.Pattern.Singleton<MySoundManager>.Instance.SoundEffect(SEffectType.Whoosh);


        shopWindowRoot.SetActive(true);
        shopWindowTweener.PlayForward();

        isShopOpen = false;
        bkManager.AddBackStepMethod(CloseShop);
        bkManager.isBlockBackStep = true;
    }

    public void CloseShop()
    {
        if( !isShopOpen || bkManager.isBlockBackStep )
        {
            return;
        }

        SA.Common.Pattern.Singleton<MySoundManager>.Instance.SoundEffect(SEffectType.Click_2);
        SA.Common.Pattern.Singleton<MySoundManager>.Instance.SoundEffect(SEffectType.Whoosh);


        // isShopOpen is already true past the guard; TweenFinish flips it to false.
        isShopOpen = true;

        // Runs backward so RemoveAt does not shift entries still to be visited.
        for (int i = shopItemSpawnedList.Count - 1; i >= 0; i--)
        {
            DespawnPlayerItem(shopItemSpawnedList[i]);
            shopItemSpawnedList.RemoveAt(i);
        }

        shopWindowTweener.PlayReverse();

        bkManager.RemoveBackStepMethod(CloseShop);
        bkManager.isBlockBackStep = true;

        scrollviewPanel.SetActive(false);
    }

    /// <summary>
    /// Flipping isShopOpen makes it true after OpenShop, which leaves it false, and false after
    /// CloseShop. The back-step block set by either is cleared.
    /// </summary>
    public void TweenFinish()
    {
        isShopOpen = !isShopOpen;

        if (!isShopOpen)
        {
            shopWindowRoot.SetActive(false);
        }
        else
        {
            scrollviewPanel.SetActive(true);
            // Invoke finds the method by its name, so renaming it breaks this call.
            Invoke("InvokeCenterOnChoiceItem", 0.05f);            
        }

        bkManager.isBlockBackStep = false;
    }

    void InvokeCenterOnChoiceItem()
    {
        // lPlayerShopItems needs an entry at the selected character index.
        lPlayerShopItems[selectedCharacterIndex].CenterOnPanel();
    }

    /// <summary>
    /// The inspector values are only input; Awake replaces both with the result of
    /// MakeTagDefaultFileName_DefaultPass.
    /// </summary>
    public string sTagplayerItem;
    public string sTagSelectedItem;

    /// <summary>
    /// Holds shop previews from GetCharacterItem with isAddSpawnedList true; CloseShop despawns
    /// them all.
    /// </summary>
    List<Transform> shopItemSpawnedList = new List<Transform>();

    // camare(ui) & charactermaterial shader.
    List<CatchedMaterial> lSpawnedCharacterMaterial = new List<CatchedMaterial>();
    public Shader characterCurvedWorldShader;
    public Shader characterNormalShader;
    /// <summary>
    /// Applies the curved world shader when true and the unlit texture shader when false, to every
    /// tracked material. UIManager passes true in Play and false in GoToMenu.
    /// </summary>
    public void SetCharacterMaterial( bool isCurvedWorld )
    {
        if( isCurvedWorld )
        {
            for (int i = 0; i < lSpawnedCharacterMaterial.Count; i++)
            {
                lSpawnedCharacterMaterial[i].catchedMaterial.shader = characterCurvedWorldShader;
            }
        }
        else
        {
            for (int i = 0; i < lSpawnedCharacterMaterial.Count; i++)
            {
                lSpawnedCharacterMaterial[i].catchedMaterial.shader = characterNormalShader;
            }
        }
    }


}
