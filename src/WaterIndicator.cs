using UnityEngine;

/// <summary>
/// The water charges shown on screen; each spent charge hides one icon.
/// </summary>
public class WaterIndicator : MonoBehaviour
{
    public GameObject[] _charges;

    private int _spent = 0;

    public void SpendCharge()
    {
        if (_spent < _charges.Length)
        {
            _charges[_spent].SetActive(false);
            _spent++;
        }
    }
}
