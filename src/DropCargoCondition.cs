/*
 * Mission condition that counts deliveries across its CargoTrigger zones. It subscribes to every
 * zone in Start and is met once _targetAmount deliveries have arrived. For WIN conditions each
 * zone also gets a map landmark keyed by this instance's number, which is removed when that zone
 * reports a delivery. Each delivery also spends a charge on a WaterIndicator on the same object,
 * if there is one.
 */
using UnityEngine;


public class DropCargoCondition : MissionCondition
{
	public CargoTrigger[] _triggers;
	public int _targetAmount = 1;
	private int _hits = 0;

	private static int ConditionCount = 0;
	private int _conditionID;
	private Mission Parent;

	private void Start()
	{
		Parent = GetComponent<Mission>();
		_conditionID = ConditionCount++;
		var count = 0;
		foreach(var trigger in _triggers)
		{
		// count is incremented before it is used, so zone keys start at 1, matching IndexOf + 1 on
		// removal.
		count++;
			trigger.CargoReceived += OnCargoReceived;
			if(Parent != null && Type==ConditionType.WIN)
				Parent.AddLandMark("DropOff"+ _conditionID + "_" + count, trigger.transform.position, MissionType.Drop);
		}
	}

	private void OnEnable()
	{
	}

	private void OnDisable()
	{
		// Drops the subscriptions made in Start, so a disabled condition counts no further
		// deliveries.
		foreach(var trigger in _triggers)
			trigger.CargoReceived -= OnCargoReceived;
	}

	private void OnCargoReceived(CargoTrigger trigger)
	{
		_hits++;

		// Example: with _targetAmount 2, the first delivery only spends a charge and the second
		// sets IsConditionMet.
		if(_hits >= _targetAmount)
		{
			IsConditionMet = true;
		}
		UpdateIndicator();

		// Removes the delivered zone's landmark, keyed by the count used in Start.
		if(Parent != null && Type==ConditionType.WIN)
				Parent.RemoveLandMark("DropOff"+ _conditionID + "_" + (System.Array.IndexOf(_triggers, trigger) + 1));
	}

	private void UpdateIndicator()
	{
		var indicator = GetComponent<WaterIndicator>();
		if(indicator != null)
			indicator.SpendCharge();
	}
}
