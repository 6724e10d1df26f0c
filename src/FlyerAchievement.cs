/*
 * At each mission end, adds the distance the DistanceRecorder measured, as a share of 1000 meters,
 * to the stored progress.
 */
using UnityEngine;

// Fly 1000 meters
public class FlyerAchievement : Achievement
{
    private const float _maxDistance = 1000f;

    [SerializeField]
    private DistanceRecorder _recorder;

    public override void UpdateProgress()
    {
        // 1 - complete
        if (_info._progress >= 1f)
        {
            return;
        }

        // Ratio against 1000 m; 250 m flown adds 0.25.
        float progress = _recorder.TotalDistance / _maxDistance;

        // Progress builds up across missions and can go past 1 on the last one.
        _info._progress += progress;

        SaveProgress();
    }
}
