/*
 * Adds 0.1 progress at a mission end that follows a crash, so ten such missions complete it.
 */
using UnityEngine;

public class CrasherAchievement : Achievement
{
    private const int _crashMax = 10;
    private const float _step = 0.1f;
    
    private bool _crashed;

    public override void UpdateProgress()
    {
        if (_info._progress >= 1f)
        {
            return;
        }

        // A mission with no OnCrash call leaves progress unchanged.
        if (!_crashed)
        {
            return;
        }

        _info._progress += _step;

        SaveProgress();

    }

    public void OnCrash()
    {
        _crashed = true;
    }
}
