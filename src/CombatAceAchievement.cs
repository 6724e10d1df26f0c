using UnityEngine;

public class CombatAceAchievement : Achievement
{
    public override void UpdateProgress()
    {
        if (_info._progress >= 1f)
        {
            return;
        }

        FireMissile missiles = FindObjectOfType<FireMissile>();

        // has FireMissiles even been instantiated
        // this ensures that only missions that actually use this achievement trigger this
        if (missiles != null)
        {
            // Only the missile component's flag decides this; progress goes from 0 to 1 in a
            // single update.
            if (missiles.UnlockAchievement)
            {
                _info._progress = 1f;
                SaveProgress();
            }
        }
    }
}
