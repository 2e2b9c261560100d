/*
 * Plays a splash animation at a requested position for 0.4 seconds and then leaves an ink image
 * where the splash was. The ink is a randomly chosen sprite, and the image is parented under this
 * object. One splash object is reused for every call and is hidden on Awake. SpawnInk runs the
 * whole sequence as a coroutine on this component.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class BossKrakenInkSpawner : InstanceManager<BossKrakenInkSpawner>
{
    public RectTransform[] spawnPositions;
    public GameObject inkPrefab;
    public Sprite[] inkSprites;
    public GameObject inkSplashAnimation;

    /// <summary>
    /// Hides the shared splash object at startup and moves it to the origin.
    /// </summary>
    protected override void Awake()
    {
        SetActiveSplashAnimation(Vector2.zero, false);
    }

    public void SpawnInk(Vector3 position)
    {
        StartCoroutine(IE_SpawnInk(position));
    }

    IEnumerator IE_SpawnInk(Vector3 position)
    {
        SetActiveSplashAnimation(position, true);
        yield return new WaitForSeconds(0.4f);
        SetActiveSplashAnimation(position, false);
        // The overlay reads the splash object's position, which was set to this call's position
        // just before it was hidden.
        SpawnInkOverLay();
    }

    void SpawnInkOverLay()
    {
        GameObject inkObj = SpawnerManager.Instance.Instantiate(inkPrefab);
        inkObj.transform.position = inkSplashAnimation.transform.position;
        // SetParent keeps the world position, so the local scale is reset next to the prefab's
        // scale, and the ink then inherits this object's scale.
        inkObj.transform.SetParent(gameObject.transform);
        inkObj.transform.localScale = inkPrefab.transform.localScale;
        inkObj.GetComponent<Image>().sprite = GetRandomInkSprite();
    }

    public RectTransform GetRandomSpawnPosition()
    {
        // The int overload of Random.Range excludes the upper bound, so with 4 positions the index
        // is 0 to 3; an empty array throws.
        int randomIndex = Random.Range(0, spawnPositions.Length);
        return spawnPositions[randomIndex];
    }

    Sprite GetRandomInkSprite()
    {
        int randomIndex = Random.Range(0, inkSprites.Length);
        return inkSprites[randomIndex];
    }

    /// <summary>
    /// A Vector3 passed in converts to Vector2 and drops z, so the splash is always placed at z =
    /// 0.
    /// </summary>
    void SetActiveSplashAnimation(Vector2 position, bool enable)
    {
        inkSplashAnimation.SetActive(enable);
        inkSplashAnimation.transform.position = position;
        
    }
}
