using UnityEngine;

// Fly 1000 meters
public class FlyerAchievement : Achievement
{
    private const float _maxDistance = 1000f;
    private const float _maxDistanceSquared = 1000000f;

    [SerializeField]
    private DistanceRecorder _recorder;

    public override void UpdateProgress()
    {
        // 1 - complete
        if (_info._progress >= 1f)
        {
            return;
        }

        // Ratio against 1000 squared; a squared total of 250000 adds 0.25.
        float progress = _recorder.TotalSquaredDistance / _maxDistanceSquared;

        _info._progress += progress;

        SaveProgress();
    }
}
