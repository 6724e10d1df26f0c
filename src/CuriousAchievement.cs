/*
 * Completes at the next mission end once OnButtonPressed has been called.
 */
using UnityEngine;

public class CuriousAchievement : Achievement
{
    private bool _buttonPressed;

    public override void UpdateProgress()
    {
        if (_info._progress >= 1f)
        {
            return;
        }

        if (!_buttonPressed)
        {
            return;
        }

        _info._progress = 1f;

        SaveProgress();
    }
    
    /// <summary>
    /// Only records the press; progress is written when UpdateProgress runs.
    /// </summary>
    public void OnButtonPressed()
    {
        _buttonPressed = true;
    }
}
