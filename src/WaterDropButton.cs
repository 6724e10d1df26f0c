/*
 * Locks the button for _disabledTime seconds after each click and then unlocks it. The wait uses
 * scaled time, so with timeScale at 0 the button stays locked.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class WaterDropButton : MonoBehaviour
{
    [SerializeField]
    float _disabledTime = 1.0f;

    public void OnClick()
    {
        StartCoroutine(Disable());
    }

    IEnumerator Disable()
    {
        Button button = GetComponent<Button>();
        button.interactable = false;
        yield return new WaitForSeconds(_disabledTime);
        button.interactable = true;
    }
}
