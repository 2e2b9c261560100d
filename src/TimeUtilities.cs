/*
 * Returns the whole seconds from a fixed local-time reference to now, truncated to an int.
 */
using System;

public class TimeUtilities {
    public static int GetTotalSeconds2017()
    {
        DateTime time2017 = new DateTime(2017, 9, 1);
        DateTime now = DateTime.Now;
        return (int)now.Subtract(time2017).TotalSeconds;
    }
}
