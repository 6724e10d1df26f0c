using UnityEngine;

/// <summary>
/// The menu's helicopter display: shows the model with the given id and hides the others.
/// </summary>
public class Hangar : MonoBehaviour
{
    public GameObject[] _helicopters;

    public void UpdateHelicopter(int id)
    {
        for (int i = 0; i < _helicopters.Length; ++i)
        {
            _helicopters[i].SetActive(i == id);
        }
    }
}
