/*
 * Counts hits and misses of a fixed number of charges against the number of objectives to be hit.
 */
using UnityEngine;

public class ChargesCondition : MonoBehaviour
{
	private int _misses = 0;
	private int _hits = 0;

	public GameObject[] _fires;
	public int _charges = 3;
	public int _objectives = 2;

	public void OnHit()
	{
		_hits++;
		if(_hits >= _objectives)
		{
		}
	}

	public void OnMiss()
	{
		_misses++;
		// With 3 charges and 2 objectives one charge can be spared, so this test first holds on
		// the second miss.
		if(_misses > _charges - _objectives)
		{
		}
	}
}
