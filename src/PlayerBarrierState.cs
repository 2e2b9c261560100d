/// <summary>
/// Look of the player's barrier by remaining health; NORMAL is the starting state.
/// </summary>
public enum PlayerBarrierState
{
    NORMAL,
    WEAK,
    BROKEN
}
