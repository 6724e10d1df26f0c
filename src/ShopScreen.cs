/*
 * Fills the shop's pack labels once at start: gold amounts use Gold's grouped format, and
 * real-money prices use IAPManager's format. Prices that change later are not redrawn. Disabling
 * the screen hides the not-enough-gold notice, so it is gone the next time the shop opens.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopScreen : MonoBehaviour
{
    public IAPManager _IAPManager;
    public GoldLabel _goldLabel;

    public Text _smallGoldLabel;
    public Text _mediumGoldLabel;
    public Text _bigGoldLabel;
    public Text _smallMoneyLabel;
    public Text _mediumMoneyLabel;
    public Text _bigMoneyLabel;

    public GameObject _notEnoughGold;

    void Start()
    {
        _smallGoldLabel.text = Gold.Format(_IAPManager.SmallGold);
        _mediumGoldLabel.text = Gold.Format(_IAPManager.MediumGold);
        _bigGoldLabel.text = Gold.Format(_IAPManager.BigGold);
        _smallMoneyLabel.text = IAPManager.Format(_IAPManager.SmallRealMoney);
        _mediumMoneyLabel.text = IAPManager.Format(_IAPManager.MediumRealMoney);
        _bigMoneyLabel.text = IAPManager.Format(_IAPManager.BigRealMoney);
    }

    void OnDisable()
    {
        _notEnoughGold.SetActive(false);
    }
}
