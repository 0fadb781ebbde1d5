using System;

public class ClsGetNow
{
    /// <summary>
    /// Now, in the zone timeZone hours from UTC.
    /// </summary>
    public static DateTime GetNowTimeZone(string timeZone)
    {
        return DateTime.UtcNow.AddHours(double.Parse(timeZone));
    }
}
