/*
 * Buys one mask per click: when money covers the price and stock remains, it adds one mask, takes
 * one from stock and charges the price.
 */
using UnityEngine.UI;

public class BuymasksButton : UnityEngine.MonoBehaviour
{
    private Button button;
    private void Start()
    {
        button = GetComponent<Button>();
        button.onClick.AddListener(() => { Click(); });
    }

    public void Click()
    {
        if(!this)
        {
            return;
        }
        if(GameInfo.Money >= GameInfo.GetMasksMoney && GameInfo.MasksStock > 0)
        {
            GameInfo.Masks ++;
            GameInfo.MasksStock--;
            GameInfo.Money -= GameInfo.GetMasksMoney;
        }
        
    }

}
