namespace KnockerGame
{
    /// <summary>
    /// State a mission reports: UNKNOWN before the game runs, TRYING while it can still be done.
    /// </summary>
    public enum MISSION_STATE
    {
        UNKNOWN,
        TRYING,
        SUCCESS,
        FAILED
    }
}
