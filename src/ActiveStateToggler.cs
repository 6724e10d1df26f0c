/*
 * Flips a target object between active and inactive, based on its own active flag.
 */
using UnityEngine;

public class ActiveStateToggler : MonoBehaviour
{
    public GameObject _target;

    public void ToggleActiveState()
    {
        _target.SetActive(!_target.activeSelf);
    }
}
