using UnityEngine;

/// <summary>
/// Holds the level's environment as the scene sets it. Instance is null in scenes without one,
/// which callers treat as not dark.
/// </summary>
public class EnvironmentManager : InstanceManager<EnvironmentManager>
{
    [SerializeField]
    private EnvironmentType currentEnvironmentType = EnvironmentType.Normal;

    public EnvironmentType CurrentEnvironmentType
    {
        get { return currentEnvironmentType; }
        set { currentEnvironmentType = value; }
    }
}
