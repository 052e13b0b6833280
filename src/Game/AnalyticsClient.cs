using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Stand-in for the studio's analytics client (the analytics service is not rebuilt): it records each event
/// it is given and logs it; it sends nothing anywhere.
/// </summary>
public class AnalyticsClient
{
    private static AnalyticsClient instance;

    public readonly List<string> RecordedEvents = new List<string>();

    public static AnalyticsClient Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new AnalyticsClient();
            }
            return instance;
        }
    }

    public void setAnalyticValue(string category, string key)
    {
        this.Record(category + "/" + key);
    }

    public void setAnalyticValue(string category, string key, string value)
    {
        this.Record(category + "/" + key + "=" + value);
    }

    public void setAnalyticValue(string category, string key, int value)
    {
        this.Record(category + "/" + key + "=" + value);
    }

    public void setAnalyticValue(string category, string key, float value)
    {
        this.Record(category + "/" + key + "=" + value);
    }

    private void Record(string analyticEvent)
    {
        this.RecordedEvents.Add(analyticEvent);
        Debug.Log("Analytics: " + analyticEvent);
    }
}
