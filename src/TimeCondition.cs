/*
 * Mission condition that is met when time runs out. The start trigger's StartReached starts the
 * clock and hands this condition to the label. Each frame, Update compares elapsed time with the
 * limit.
 */
using UnityEngine;
using UnityEngine.UI;


public class TimeCondition : MissionCondition
{
	/// <summary>
	/// The start trigger.
	/// </summary>
	public TimerStarter _startTrigger = null;
	public TimerLabel _label = null;

	private float _timeStart = 0;
	private float _elapsedTime = 0;
	/// <summary>
	/// The time limit in seconds.
	/// </summary>
	public int _timeLimitInSeconds = 60;

	/// <summary>
	/// Infinity until StartTimer runs, so Update cannot meet the condition before the start trigger
	/// is reached.
	/// </summary>
	private float _timeLimit = float.PositiveInfinity;

	public int RemainingTime
	{
		// The cast truncates toward zero, so 59.7 seconds left reads as 59.
		get { return (int)(_timeLimit - _elapsedTime); }
	}

	public void StartTimer()
	{
		_timeStart = Time.time;
		_timeLimit = _timeLimitInSeconds;
		_label.Timer = this;
		_label.gameObject.SetActive(true);
	}

	private void OnEnable()
	{
		_startTrigger.StartReached += StartTimer;
	}

	private void OnDisable()
	{
		_startTrigger.StartReached -= StartTimer;
	}

	private void Update()
	{
		// Example: a 60-second limit with StartTimer at time 12 meets the condition once Time.time
		// reaches 72.
		_elapsedTime = Time.time - _timeStart;
		if(_elapsedTime >= _timeLimit)
		{
			IsConditionMet = true;
		}
	}
}
