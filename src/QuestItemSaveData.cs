using System;

/// <summary>
/// The saved state of a quest: its progress, the target it is on and whether every target has
/// been claimed. Kept as three ints under the quest's key through PlayerPrefsManager.
/// </summary>
[Serializable]
public class QuestItemSaveData
{
    public float CurrentProgressValue;
    public int CurrentTargetIndex;
    public bool IsRewardedAllTarget;

    public void Save(string key)
    {
        // Progress only ever grows by whole counts, amounts or levels.
        PlayerPrefsManager.SetInt(key, (int) CurrentProgressValue);
        PlayerPrefsManager.SetInt(key + "_TARGET_INDEX", CurrentTargetIndex);
        PlayerPrefsManager.SetInt(key + "_REWARDED_ALL", IsRewardedAllTarget ? 1 : 0);
    }

    /// <summary>
    /// With nothing saved: no progress, first target, nothing claimed.
    /// </summary>
    public static QuestItemSaveData Load(string key)
    {
        return new QuestItemSaveData
        {
            CurrentProgressValue = PlayerPrefsManager.GetInt(key, 0),
            CurrentTargetIndex = PlayerPrefsManager.GetInt(key + "_TARGET_INDEX", 0),
            IsRewardedAllTarget = PlayerPrefsManager.GetInt(key + "_REWARDED_ALL", 0) == 1
        };
    }
}
