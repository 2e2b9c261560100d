/*
 * Swaps the Image sprite between two assigned sprites for an on or off state, and looks the Image
 * up again if SetStatus runs before Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatusUI : MonoBehaviour
{

    public Sprite enableSprite;
    public Sprite disableSprite;
    Image imageSprite;

    void Awake()
    {
        CacheImageSprite();
    }

    void CacheImageSprite()
    {
        imageSprite = gameObject.GetComponent<Image>();
    }

    public void SetStatus(bool on)
    {
        if (imageSprite == null) { CacheImageSprite(); }
        if (on) { imageSprite.sprite = enableSprite; }
        else { imageSprite.sprite = disableSprite; }
    }
}
