/// <summary>
/// Style of a WarningMenu message: green Normal or red Dangerous.
/// </summary>
public enum WarningType
{
    Normal,
    Dangerous
}
