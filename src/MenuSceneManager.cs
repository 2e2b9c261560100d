/*
 * Runs the menu scene's startup as a timed coroutine. A protect screen covers the scene while the
 * stored music and sound volumes are broadcast, menu music starts, and any pending gold or ruby
 * reward is credited and cleared. After two more seconds the cover is lifted. Only while the
 * VISIT_GAME preference is still 0, a daily-bonus listener is then registered.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using KnockerGame;
using DG.Tweening;

public class MenuSceneManager : MonoBehaviour
{
    public GameObject protectScreen;

    private IEnumerator Start()
    {
        if (!protectScreen.activeSelf)
        {
            protectScreen.SetActive(true);
        }
        // Because Start is a coroutine, the work below begins 0.1 seconds after the scene starts.
        yield return new WaitForSeconds(0.1f);

        float musikVolume = PlayerPrefsManager.GetMusicVolume();
        GlobalEventsTrigger.OnMusicVolumeChangedTrigger(musikVolume);
        SoundManager.Instance.PlayMenuMusic();

        float soundVolume = PlayerPrefsManager.GetSoundVolume();
        GlobalEventsTrigger.OnSoundVolumeChangedTrigger(soundVolume);

        int rewwardId = RewardManager.GetCurretRewardId();
        // NONE means no pending reward; AK47, SHOTGUN and MINIGUN are cleared without paying anything.
        if (rewwardId != REWARD_ID.NONE)
        {
            int val = RewardManager.GetCurrentRewardValue();
            switch (rewwardId)
            {
                case REWARD_ID.GOLD: MoneySystem.Instance.AddGolds(val); break;
                case REWARD_ID.RUBY: MoneySystem.Instance.AddRubys(val); break;
                case REWARD_ID.AK47: break;
                case REWARD_ID.SHOTGUN: break;
                case REWARD_ID.MINIGUN: break;
            }
            // Resetting the key and value after crediting keeps the same reward from being paid
            // again the next time this scene starts.
            RewardManager.SetRewardKey(REWARD_ID.NONE);
            RewardManager.SetRewardValue(0);
        }

        yield return new WaitForSeconds(2f);

        if (protectScreen.activeSelf)
        {
            protectScreen.SetActive(false);
        }
        int visitCount = PlayerPrefs.GetInt("VISIT_GAME", 0);
        // VISIT_GAME becomes 1 below, so every later start ends here without adding the listener.
        if (visitCount > 0)
        {
            yield break;
        }

        EventManager.Instance.AddListener<EventDailyBonusDone>(OnDailyBonusDone);
        PlayerPrefs.SetInt("VISIT_GAME", visitCount + 1);
    }

    private void OnDailyBonusDone(EventDailyBonusDone eventparam)
    {
    }


}
