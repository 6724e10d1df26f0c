using System.Globalization;
using UnityEngine;

/// <summary>
/// The shop's three gold packs: the gold each gives and its price in real money.
/// </summary>
public class IAPManager : MonoBehaviour
{
    public int SmallGold;
    public int MediumGold;
    public int BigGold;
    public float SmallRealMoney;
    public float MediumRealMoney;
    public float BigRealMoney;

    /// <summary>
    /// A price with two decimals and a currency sign, e.g. 0.99 becomes "$0.99", whatever the
    /// device locale.
    /// </summary>
    public static string Format(float price)
    {
        return "$" + price.ToString("0.00", CultureInfo.InvariantCulture);
    }
}
