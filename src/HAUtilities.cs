using System;

/// <summary>
/// Shared helpers; GetCurrentTimeStamp is the clock the timed offers count against.
/// </summary>
public class HAUtilities
{
    private static HAUtilities instance;

    public static HAUtilities Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new HAUtilities();
            }
            return instance;
        }
    }

    /// <summary>
    /// Whole seconds since 1970-01-01 UTC.
    /// </summary>
    public long GetCurrentTimeStamp()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }
}
