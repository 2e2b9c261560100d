using UnityEngine.SceneManagement;

public static class SceneLoader
{
    private static Intent intent;
    /// <summary>
    /// Load scene by name, if you left 'clearExistIntent' as true
    /// then it will clear level parameters
    /// </summary>
    public static void Load(string sceneName, bool clearExistIntent = true)
    {
        if (clearExistIntent)
            Clear();
        LoadScene(sceneName);
    }

    /// <summary>
    /// Load scene by intent, if you left 'clearExistIntent' as true
    /// then it will clear level parameters
    /// </summary>
    public static void Load(Intent intent, bool clearExistIntent = true)
    {
        if (clearExistIntent)
            Clear();
        // Without clearing, the passed intent still overwrites the stored one; the flag only
        // changes whether it is nulled first.
        SceneLoader.intent = intent;
        LoadScene(intent.SceneName);
    }

    /// <summary>
    /// Load scene by sceneName and add a parameter, if you left 'clearExistIntent' as true
    /// then it will clear level parameters
    /// </summary>
    public static void Load(string sceneName, string paramKey, string paramValue, bool clearExistIntent = true)
    {
        if (clearExistIntent)
            Clear();

        // A kept intent takes the new scene and the added key, so its other extras stay.
        if (intent == null)
            intent = new Intent(sceneName);
        intent.SceneName = sceneName;
        intent.PutExtra(paramKey, paramValue);
        LoadScene(sceneName);
    }

    private static void LoadScene(string sceneName)
    {
        // Uses the loading screen when one exists in the scene; otherwise loads synchronously with
        // SceneManager.
        if(LoadingController.instance != null)
            LoadingController.instance.Loading(sceneName);
        else
            SceneManager.LoadScene(sceneName);
    }

    /// <summary>
    /// Returns null after a plain Load with clearExistIntent true, so callers must check for null.
    /// </summary>
    public static Intent GetExtras()
    {
        return intent;
    }

    public static void PutExtras(Intent intent)
    {
        SceneLoader.intent = intent;
    }

    private static void Clear()
    {
        intent = null;
    }
}
