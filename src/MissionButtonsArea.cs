/*
 * Assigns a consecutive block of missions to a fixed set of buttons and refreshes them; enabling
 * the area shows block 0.
 */
using UnityEngine;

public class MissionButtonsArea : MonoBehaviour
{
    public GameManager _gameManager;
    public MissionInfoManager _missionInfoManager;
    public MissionButton[] _buttons;

    void OnEnable()
    {
        UpdateButtons(0);
    }

    public void UpdateButtons(int missionBlock)
    {
        int offset = CalculateMissionOffset(missionBlock);
        for (int i = 0; i < _buttons.Length; ++i)
        {
            _buttons[i]._missionInfo = _missionInfoManager._missionInfos[offset + i];
            _buttons[i].UpdateButton();
        }
    }

    int CalculateMissionOffset(int missionBlock)
    {
        // Entry 0 is never used. With 6 buttons, block 0 takes entries 1 to 6 and block 1 takes 7
        // to 12, so the list needs at least (block + 1) × buttons + 1 entries.
        return (missionBlock * _buttons.Length) + 1;
    }

}
