using System;
using System.Collections;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;

/// <summary>
/// Web downloads run as coroutines: start one with StartCoroutine and it calls back when done.
/// </summary>
public static class NetworkUtils
{
    private static readonly HttpClient client = new HttpClient();

    /// <summary>
    /// Downloads the image at url into a new width x height texture (the image's own size replaces
    /// it) and calls back with a sprite of the whole texture, or with null when the download or
    /// the decoding fails.
    /// </summary>
    public static IEnumerator LoadImageFromUrl(string url, Action<Sprite> callback, int width, int height)
    {
        Task<byte[]> download = null;
        try
        {
            download = client.GetByteArrayAsync(url);
        }
        catch (Exception e)
        {
            Debug.LogWarning("Load image failed: " + url + " " + e.Message);
        }

        while (download != null && !download.IsCompleted)
        {
            yield return null;
        }

        if (download == null || download.Status != TaskStatus.RanToCompletion)
        {
            if (download != null && download.Exception != null)
            {
                Debug.LogWarning("Load image failed: " + url + " " + download.Exception.GetBaseException().Message);
            }
            callback(null);
            yield break;
        }

        Texture2D texture = new Texture2D(width, height);
        if (!texture.LoadImage(download.Result))
        {
            callback(null);
            yield break;
        }
        callback(Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f)));
    }
}
