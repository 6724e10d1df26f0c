// Stand-in for the analytics service (AnalyticEvents): each event is written to the log and kept
// in Sent.
using System.Collections.Generic;
using UnityEngine;

public enum MissionAction
{
    Ended
}

public enum MissionResult
{
    won,
    loss
}

public static class AnalyticEvents
{
    public static readonly List<string> Sent = new List<string>();

    public static void AchievementClaimed(string achievement) => Send("AchievementClaimed " + achievement);

    public static void Mission(string mission, MissionAction action, MissionResult result) => Send("Mission " + mission + " " + action + " " + result);

    public static void ClickedOnRateGame() => Send("ClickedOnRateGame");

    static void Send(string analyticsEvent)
    {
        Debug.Log("Analytics: " + analyticsEvent);
        Sent.Add(analyticsEvent);
    }
}
