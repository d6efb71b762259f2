// Stand-in for the Google Analytics v4 component. The service is not rebuilt: hits are queued in
// Queued, and DispatchHits logs them, moves them to Sent and empties the queue. Both stay readable.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    /// <summary>Type is "event" or "screen"; a screen hit's name is its Label.</summary>
    public record Hit(string Type, string Category, string Action, string Label, long Value);

    public bool sessionStarted;
    public readonly List<Hit> Queued = new List<Hit>();
    public readonly List<Hit> Sent = new List<Hit>();

    public void StartSession()
    {
        sessionStarted = true;
        Debug.Log("GoogleAnalyticsV4: session started");
    }

    public void LogEvent(string category, string action, string label, long value)
    {
        Queued.Add(new Hit("event", category, action, label, value));
    }

    public void LogScreen(string screen)
    {
        Queued.Add(new Hit("screen", null, null, screen, 0));
    }

    public void DispatchHits()
    {
        foreach (Hit hit in Queued)
        {
            Debug.Log("GoogleAnalyticsV4: sent " + hit);
        }
        Sent.AddRange(Queued);
        Queued.Clear();
    }
}
