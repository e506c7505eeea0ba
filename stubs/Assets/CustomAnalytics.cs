// Stand-in for the analytics service (outside code): each event is logged, as sent, to the
// console.
using UnityEngine;

public static class CustomAnalytics
{
    public static void logLevelStarted(string text, string level)
    {
        Debug.Log("Analytics: " + text + level);
    }

    public static void logLevelFailed(string text, string level)
    {
        Debug.Log("Analytics: " + text + level);
    }

    public static void logLevelCompleted(string text, string level)
    {
        Debug.Log("Analytics: " + text + level);
    }

    public static void logDesignEvent(string text)
    {
        Debug.Log("Analytics: " + text);
    }
}
