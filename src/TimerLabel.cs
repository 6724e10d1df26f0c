/*
 * Shows a TimeCondition's remaining time as minutes and seconds every frame; StartTimer assigns
 * the condition through Timer before it activates the label.
 */
using UnityEngine;
using UnityEngine.UI;


public class TimerLabel : MonoBehaviour
{
	private TimeCondition _timer;
	private Text _label;
	private const int secondsPerMinute = 60;

	private const string _minutesFormat = "00:";
	private const string _secondsFormat = "00";

	public TimeCondition Timer
	{
		set { _timer = value; }
	}

	private void OnEnable()
	{
		// Without a timer, the label hides itself as soon as it is enabled.
		if(_timer == null)
		{
			Debug.LogError("No TimeCondition");
			this.gameObject.SetActive(false);
		}
	}

	private void Start()
	{
		_label = this.GetComponent<Text>();
	}

	private void Update()
	{
		_label.text = Format(_timer.RemainingTime);
		// Under ten seconds left, the label changes colour.
		if(_timer.RemainingTime < 10)
		{
			_label.color = new Color(211, 0, 0, 255);
		}
	}

	private string Format(int seconds)
	{
		// Example: 125 seconds gives 2 minutes and 5 seconds, shown as 02:05.
		int minutes = seconds / secondsPerMinute;
			int seconds_left = seconds % secondsPerMinute;
		return minutes.ToString(_minutesFormat) + seconds_left.ToString(_secondsFormat);
	}
}
