/*
 * Routes image URL lists to one FriendAvatars row per stage, chosen by stage index, and
 * ResetImages passes resets on to the rows in order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MapMenuSocial : MonoBehaviour
{
    public FriendAvatars[] StageAvatars;

    public void ShowImages(int stage, List<string> imageUrls)
    {
        // An out-of-range stage is ignored, so with 4 rows, stage 4 or -1 shows nothing.
        if(StageAvatars == null || StageAvatars.Length <= 0 || stage<0 || stage>=StageAvatars.Length)
        {
            return;
        }

        StageAvatars[stage].ShowImages(imageUrls);
    }

    public void ResetImages()
    {
        if (StageAvatars == null || StageAvatars.Length <= 0)
        {
            return;
        }

        foreach (FriendAvatars fa in StageAvatars)
        {
            if (fa == null) return;
            fa.ResetImages();
        }
    }
}
