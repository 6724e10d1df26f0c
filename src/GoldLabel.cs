/*
 * Shows the formatted gold total in the Text on this object. It subscribes to the scene's Gold at
 * start, draws the current amount once at once, and unsubscribes when destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoldLabel : MonoBehaviour
{
    public Gold _gold;

    void Start()
    {
        _gold = FindObjectOfType<Gold>();
        _gold.AmountChanged += OnAmountChanged;
        OnAmountChanged(_gold.Amount);
    }

    void OnDestroy()
    {
        _gold.AmountChanged -= OnAmountChanged;
    }

    void OnAmountChanged(int amount)
    {
        // Reads Amount rather than the argument; the two are equal, since Gold passes its total.
        GetComponent<Text>().text = Gold.Format(_gold.Amount);
    }
}
