/// <summary>
/// Analytics event names sent through OneTracker.
/// </summary>
public static class FireBaseEvent
{
    public const string EVENT_EXIT = "exit_menu";
    public const string EVENT_EXIT_RATE_CLICK = "exit_menu_rate_click";
    public const string EVENT_RATE = "rate_menu";
    public const string EVENT_RATE_MENU_CLICK = "rate_menu_rate_click";
}
