/*
 * Keeps the player's gold in a static total that every Gold component shares, so the amount lasts
 * across scene loads. Each instance raises only its own AmountChanged after adding, setting or
 * removing. Remove refuses an amount above the balance and leaves the balance unchanged.
 */
using System;
using System.Globalization;
using UnityEngine;

public class Gold : MonoBehaviour
{
    const string _format = "#,0";

    public Action<int> AmountChanged;

    static int _gold = 0;
    public int Amount { get { return _gold; } }

    public void Add(int amount)
    {
        _gold += amount;

        if (AmountChanged != null)
        {
            AmountChanged(_gold);
        }
    }

    public void SetGold(int amount)
    {
        _gold = amount;

        if (AmountChanged != null)
        {
            AmountChanged(_gold);
        }
    }

    public bool Remove(int amount)
    {
        if (amount > _gold)
        {
            return false;
        }

        _gold -= amount;

        if (AmountChanged != null)
        {
            AmountChanged(_gold);
        }

        return true;
    }

    /// <summary>
    /// Groups thousands with commas under the invariant culture, so 1234567 becomes "1,234,567" and
    /// 0 becomes "0".
    /// </summary>
    public static string Format(int gold)
    {
        return gold.ToString(_format, CultureInfo.InvariantCulture);
    }
}
