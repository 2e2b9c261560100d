/*
 * Loads images from a list of URLs into a row of avatar slots. The i-th URL feeds the i-th
 * AvatarImage through one download coroutine whose callback shows any sprite it receives, and
 * ResetImages hides each non-null slot with Hide.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class AvatarImage : MonoBehaviour
{
    public UnityEngine.UI.Image avatar;

    /// <summary>
    /// Activates the image's own object too, because Hide only deactivates the slot. A null image
    /// or icon changes nothing.
    /// </summary>
    public void Show(Sprite icon)
    {
        if(avatar == null || icon == null)
        {
            return;
        }

        this.gameObject.SetActive(true);
        avatar.gameObject.SetActive(true);
        avatar.sprite = icon;
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }
}

public class FriendAvatars : MonoBehaviour
{
    public AvatarImage[] avatars;

    public void ShowImages(List<string> imageUrls)
    {
        if (avatars == null || avatars.Length <= 0)
            return;

        if (imageUrls == null || imageUrls.Count <= 0)
            return;

        for (int i=0; i< imageUrls.Count; i++)
        {
            // With 3 slots and 5 URLs only the first 3 load. Slots past the URL count keep their
            // earlier state.
            if (i >= avatars.Length)
            {
                break;
            }
            if (i >= avatars.Length || avatars[i] == null)
            {
                continue;
            }


            // Each callback needs its own copy, since the shared loop variable would hold its
            // final value by the time downloads finish.
            int index = i;

            StartCoroutine(NetworkUtils.LoadImageFromUrl(imageUrls[index],
                                                          delegate(Sprite sprite)
                                                          {
                                                              if (sprite == null)
                                                              {
                                                                  return;
                                                              }
                                                              avatars[index].Show(sprite);
                                                          }, 0, 0));
        }
    }

    public void ResetImages()
    {
        if (avatars == null || avatars.Length <= 0)
            return;

        foreach (AvatarImage ai in avatars)
        {
            if (ai == null) continue;

            ai.Hide();
        }
    }
}
