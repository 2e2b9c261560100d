/// <summary>
/// Lighting of a level; in Darkest, effects bring their own lights.
/// </summary>
public enum EnvironmentType
{
    Normal,
    Darkest
}
