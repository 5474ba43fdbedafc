// Stand-in for the Google Analytics v4 component: hits are kept until DispatchHits, which
// writes them to the log instead of sending them.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    readonly List<string> hits = new List<string>();

    public void StartSession()
    {
        hits.Add("session start");
    }

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        hits.Add("event " + eventCategory + " / " + eventAction + " / " + eventLabel + " / " + value);
    }

    public void LogScreen(string title)
    {
        hits.Add("screen " + title);
    }

    public void DispatchHits()
    {
        foreach (string hit in hits) Debug.Log("Analytics: sent " + hit);
        hits.Clear();
    }
}
