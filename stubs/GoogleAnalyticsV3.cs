// Stand-in for the GoogleAnalyticsV3 plugin: sends nothing; each hit is printed and kept in hits.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
    public readonly List<string> hits = new List<string>();

    public void LogEvent(EventHitBuilder builder) => Hit("event", builder.category + "/" + builder.action);

    public void LogScreen(string title) => Hit("screen", title);

    void Hit(string kind, string hit)
    {
        hits.Add(hit);
        Console.WriteLine("Analytics " + kind + ": " + hit);
    }
}

public class EventHitBuilder
{
    internal string category, action;

    public EventHitBuilder SetEventCategory(string eventCategory)
    {
        category = eventCategory;
        return this;
    }

    public EventHitBuilder SetEventAction(string eventAction)
    {
        action = eventAction;
        return this;
    }
}
