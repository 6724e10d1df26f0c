using UnityEngine;

/// <summary>
/// A condition met by crashing; also reports to the crash achievement.
/// </summary>
public class ConditionCrash : MissionCondition
{
	public void Crash()
	{
        // The achievement hears of the crash before the condition ends the mission and counts it.
        FindObjectOfType<CrasherAchievement>().OnCrash();
        IsConditionMet = true;
	}
}
