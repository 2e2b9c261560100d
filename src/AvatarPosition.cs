/// <summary>
/// Side of the dialogue box a speaker's avatar, name and message appear on.
/// </summary>
public enum AvatarPosition
{
    LEFT,
    RIGHT
}
