/*
 * A serializable record linking an environment type to its description text and a tutorial type.
 */
using System;

[Serializable]
public class EnvironmentIntro
{
    public EnvironmentType type;
    public string description;

    public TUT_TYPE tut;
}
