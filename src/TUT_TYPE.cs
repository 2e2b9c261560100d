/// <summary>
/// Tutorials; each one's completion is saved as "TUT_" + its name.
/// </summary>
public enum TUT_TYPE
{
    NONE,
    PLAYER_TOUCH,
    USE_ITEM,
    MENU_BUTTON,
    FINGER
}
