/// <summary>
/// Values a remote config would tune, with their built-in defaults. Durations are in seconds.
/// </summary>
public static class RemoteSettingsConfig
{
    // The first-time purchase offer runs for a day, then waits three days before reopening.
    public static int FirstTimePurchaseDuration = 24 * 60 * 60;
    public static int FirstTimePurchaseReOpenDuration = 3 * 24 * 60 * 60;
}
