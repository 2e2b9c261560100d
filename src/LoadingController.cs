using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Shows the loading screen while SceneLoader switches scenes. The first one placed in a scene
/// survives scene loads; copies in later scenes remove themselves.
/// </summary>
public class LoadingController : MonoBehaviour
{
    public static LoadingController instance;

    public LoadingMenu loadingMenu;

    private void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void Loading(string sceneName)
    {
        StartCoroutine(IE_Loading(sceneName));
    }

    /// <summary>
    /// The screen is up for one frame before the load and is hidden on the first frame of the new
    /// scene.
    /// </summary>
    private IEnumerator IE_Loading(string sceneName)
    {
        loadingMenu.gameObject.SetActive(true);
        yield return null;
        SceneManager.LoadScene(sceneName);
        yield return null;
        loadingMenu.gameObject.SetActive(false);
    }
}
