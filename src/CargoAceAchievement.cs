using UnityEngine;

public class CargoAceAchievement : Achievement
{
    public override void UpdateProgress()
    {
        if (_info._progress >= 1f)
        {
            return;
        }

        // Looked up on each call, so only an instance in the current scene counts.
        DropCargoHeightCheck dropCargo = FindObjectOfType<DropCargoHeightCheck>();

        // has DropCargoHeightCheck even been instantiated
        // this ensures that only missions that actually use this achievement trigger this
        if (dropCargo != null)
        {
            // Completes in one step: progress jumps straight to 1 once the flag is set.
            if (dropCargo.CargoUnlockAchievement)
            {
                _info._progress = 1f;
                SaveProgress();
            }
        }
    }
}
