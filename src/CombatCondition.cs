/*
 * Mission condition that is met once DestroyTarget has been called _targetCount times;
 * CombatTarget calls it on each missile hit.
 */
using UnityEngine;

public class CombatCondition : MissionCondition
{
	private int _targetsDestroyed = 0;


    [SerializeField]
    private int _targetCount = 1;


	public void DestroyTarget()
	{
		_targetsDestroyed++;
        if (_targetsDestroyed >= _targetCount)
        {
            IsConditionMet = true;
        }
	}
}
