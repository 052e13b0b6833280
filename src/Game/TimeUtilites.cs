using System;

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
}
