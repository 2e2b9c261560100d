namespace KnockerGame
{
    /// <summary>
    /// NORMAL rounds pay the gold hit; REWARD rounds end with the gift boxes.
    /// </summary>
    public enum GAME_MODE
    {
        NORMAL,
        REWARD
    }
}
