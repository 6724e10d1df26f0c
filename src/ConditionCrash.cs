using UnityEngine;

/// <summary>
/// A condition met by crashing; also reports to the crash achievement.
/// </summary>
public class ConditionCrash : MissionCondition
{
	public void Crash()
	{
        IsConditionMet = true;
        FindObjectOfType<CrasherAchievement>().OnCrash();
	}
}
