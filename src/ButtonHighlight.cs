/*
 * Tints a text with the button's pressed colour while enabled and with its normal colour once
 * disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonHighlight : MonoBehaviour
{
    public Text _text;
    public Button _button;

    void OnEnable()
    {
        _text.color = _button.colors.pressedColor;
    }

    void OnDisable()
    {
        _text.color = _button.colors.normalColor;
    }
}
