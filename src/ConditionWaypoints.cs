/*
 * Walks a list of waypoints in order. Only the current waypoint is active and subscribed. Reaching
 * it unsubscribes it, hides it and removes its landmark, then arms the next one. The condition is
 * met after the last waypoint. Landmark IDs combine a per-instance number taken from a static
 * counter with the waypoint index, so several of these conditions keep distinct IDs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ConditionWaypoints : MissionCondition
{
    public List<MissionWaypoint> Waypoints;

    private int _currentWaypoint = 0;

    /// <summary>
    /// Static, so it keeps counting across every instance created while the game runs.
    /// </summary>
    private static int ConditionCount = 0;
    private int _conditionID;
    private Mission Parent;

    public event System.Action<LandmarkMessageEvent> OnNext;

    public AudioSource _sound;
    private void Start()
    {
        _conditionID = ConditionCount++;
        Parent = transform.GetComponent<Mission>();

        if(Waypoints.Count > 0)
        {
            Waypoints[_currentWaypoint].WaypointReached += OnWaypointReached;
            Waypoints[_currentWaypoint].gameObject.SetActive(true);
            if(Parent != null)
                Parent.AddLandMark("Waypoint_" +_conditionID + "_" + _currentWaypoint, Waypoints[_currentWaypoint].transform.position, MissionType.CheckPoint);
        }
        else
            Debug.LogError ("Waypoint list empty.");
    }

    private void OnWaypointReached()
    {
        // The index must still point at the reached waypoint here, so it is unsubscribed, hidden
        // and its landmark removed before the index is advanced.
        Waypoints[_currentWaypoint].WaypointReached -= OnWaypointReached;
        Waypoints[_currentWaypoint].gameObject.SetActive(false);
        if(Parent != null)
            Parent.RemoveLandMark("Waypoint_" +_conditionID + "_" + _currentWaypoint);

        _currentWaypoint++;
        // Example: with three waypoints, the third arrival moves the index to 3, which equals
        // Count, so the condition is met and no new waypoint is armed.
        if(_currentWaypoint >= Waypoints.Count)
        {
            IsConditionMet = true;
        }
        else
        {
            Waypoints[_currentWaypoint].WaypointReached += OnWaypointReached;
            Waypoints[_currentWaypoint].gameObject.SetActive(true);
            if(Parent != null)
                Parent.AddLandMark("Waypoint_" + _conditionID + "_" + _currentWaypoint, Waypoints[_currentWaypoint].transform.position, MissionType.CheckPoint);
        }
        // The sound plays on every arrival, including the last.
        _sound.Play();
    }
}
