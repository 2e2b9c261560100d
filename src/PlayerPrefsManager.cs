using UnityEngine;

/// <summary>
/// Named saved settings over PlayerPrefs. Time stamps are whole seconds kept as text, since
/// PlayerPrefs holds no long values.
/// </summary>
public static class PlayerPrefsManager
{
    private const string MusicVolumeKey = "MUSIC_VOLUME";
    private const string SoundVolumeKey = "SOUND_VOLUME";
    private const string LastHalloweenPlayKey = "LAST_HALLOWEEN_PLAY";
    private const string FirstTimePurchaseEndKey = "FIRST_TIME_PURCHASE_TIME_STAMP_TO_END";
    private const string FirstTimePurchaseReOpenKey = "FIRST_TIME_PURCHASE_REOPEN_TIME_STAMP";

    public static int GetInt(string key, int defaultValue)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    /// <summary>
    /// Full volume until a value is saved.
    /// </summary>
    public static float GetMusicVolume()
    {
        return PlayerPrefs.GetFloat(MusicVolumeKey, 1f);
    }

    public static float GetSoundVolume()
    {
        return PlayerPrefs.GetFloat(SoundVolumeKey, 1f);
    }

    public static void SetLastHalloweenPlay(int totalSeconds)
    {
        PlayerPrefs.SetInt(LastHalloweenPlayKey, totalSeconds);
    }

    /// <summary>
    /// -1 until an end stamp has been saved.
    /// </summary>
    public static long GetFirstTimePurchaseTimeStampToEnd()
    {
        return GetLong(FirstTimePurchaseEndKey, -1);
    }

    public static void SetFirstTimePurchaseTimeStampToEnd(long timeStamp)
    {
        SetLong(FirstTimePurchaseEndKey, timeStamp);
    }

    /// <summary>
    /// 0 until a reopen stamp has been saved, so the offer may reopen at once.
    /// </summary>
    public static long GetFirstTimePurchaseReopenTimeStamp()
    {
        return GetLong(FirstTimePurchaseReOpenKey, 0);
    }

    /// <summary>
    /// Same key as GetFirstTimePurchaseReopenTimeStamp; only the spelling of the name differs.
    /// </summary>
    public static void SetFirstTimePurchaseReOpenTimeStamp(long timeStamp)
    {
        SetLong(FirstTimePurchaseReOpenKey, timeStamp);
    }

    private static long GetLong(string key, long defaultValue)
    {
        return long.Parse(PlayerPrefs.GetString(key, defaultValue.ToString()));
    }

    private static void SetLong(string key, long value)
    {
        PlayerPrefs.SetString(key, value.ToString());
    }
}
