/*
 * A button that sets the current skin to its own skinType when clicked and shows a price on its
 * label.
 */
using UnityEngine;

public class SkinChangeBtn : MonoBehaviour
{
    [SerializeField]
    UILabel priceLbl;

    [SerializeField]
    GameObject lockSprite; 

    int activeStar;

    public SkinManager.SkinType skinType;

    bool isStarted; 

    void Start()
    {
        isStarted = true;
        // Unity runs OnEnable before Start, so the first call returns early and Start repeats it
        // once isStarted is set.
        OnEnable();
    }

    void OnEnable () 
    {
        if (!isStarted)
            return; 

    }

    void OnClick()
    {
        SkinManager.curSkintype = skinType;
    }

    public void SetPrice(int price)
    {
        activeStar = price;
        priceLbl.text = price.ToString(); 
    }
}
