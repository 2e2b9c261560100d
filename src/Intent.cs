/*
 * Carries a target scene name together with string key/value extras; values are read back by key,
 * and a missing key yields an empty string.
 */
using System.Collections.Generic;

public class Intent
{
    private string sceneName;
    private Dictionary<string, string> parameters = new Dictionary<string, string>();

    public Intent()
    {
        
    }

    public Intent(string sceneName)
    {
        this.sceneName = sceneName;
    }

    public string SceneName
    {
        get { return sceneName; }
        set { sceneName = value; }
    }

    public void PutExtra(string key, string value)
    {
        if (parameters == null)
            parameters = new Dictionary<string, string>();
        // Dictionary.Add throws on a key already present, so each key can be put only once.
        parameters.Add(key, value);
    }

    public string GetString(string key)
    {
        return (parameters == null || !parameters.ContainsKey(key)) ? string.Empty : parameters[key];
    }

    public bool HasExtra(string key)
    {
        return parameters != null && parameters.ContainsKey(key);
    }

    public Dictionary<string, string> GetExtras()
    {
        // Returns the live dictionary itself.
        return parameters;
    }
}
