using System;
using System.Collections;
using UnityEngine;

/// <summary>Time helpers: epoch seconds of the local clock, and a wait in real time.</summary>
public static class TimeUtilites
{
    public static readonly DateTime EpochStart = new DateTime(1970, 1, 1, 0, 0, 0);

    public static long GetCurrentTime()
    {
        return (long)(DateTime.Now - EpochStart).TotalSeconds;
    }

    public static DateTime ConvertEpochTimeToDateTime(long epochTime)
    {
        return EpochStart.AddSeconds(epochTime);
    }

    /// <summary>Waits the given seconds of real time, whatever the time scale.</summary>
    public static IEnumerator WaitForRealTime(float delay)
    {
        float end = Time.realtimeSinceStartup + delay;
        while (Time.realtimeSinceStartup < end)
        {
            yield return null;
        }
    }
}
