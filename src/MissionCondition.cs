using UnityEngine;

/// <summary>
/// Base for mission conditions; the event fires only when the met state actually changes.
/// </summary>
public abstract class MissionCondition : MonoBehaviour
{
	public event System.Action<bool> ConditionStatusChanged;

	/// <summary>
	/// Whether this condition is a win or lose condition
	/// </summary>
	public ConditionType Type;


	private bool _isConditionMet = false;
	public bool IsConditionMet
	{
		get { return _isConditionMet; }
		protected set
		{
			// the value has NOT changed
			if(_isConditionMet == value)
				return;

			_isConditionMet = value;

			// if there is at least one subscriber
			// Raise the event
			if(ConditionStatusChanged != null)
				ConditionStatusChanged(_isConditionMet);
		}
	}


	/// <summary>
	/// Mission only listens to WIN and LOSE; SECONDARY is ignored.
	/// </summary>
	public enum ConditionType
	{
		SECONDARY = 0,
		WIN = 1,
		LOSE = 2
	}
}
