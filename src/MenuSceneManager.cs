using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using KnockerGame;
using DG.Tweening;

public class MenuSceneManager : MonoBehaviour
{
    public GameObject protectScreen;

    /// <summary>
    /// The protect screen covers the menu until the volumes are applied and any pending reward is
    /// paid out, about 2.1 seconds in total.
    /// </summary>
    private IEnumerator Start()
    {
        if (!protectScreen.activeSelf)
        {
            protectScreen.SetActive(true);
        }
        yield return new WaitForSeconds(0.1f);

        float musikVolume = PlayerPrefsManager.GetMusicVolume();
        GlobalEventsTrigger.OnMusicVolumeChangedTrigger(musikVolume);
        SoundManager.Instance.PlayMenuMusic();

        float soundVolume = PlayerPrefsManager.GetSoundVolume();
        GlobalEventsTrigger.OnSoundVolumeChangedTrigger(soundVolume);

        int rewwardId = RewardManager.GetCurretRewardId();
        // Zero means no pending reward; ids 4, 7 and 10 are cleared without paying anything.
        if (rewwardId != 0)
        {
            int val = RewardManager.GetCurrentRewardValue();
            switch (rewwardId)
            {
                case 1: MoneySystem.Instance.AddGolds(val); break;
                case 2: MoneySystem.Instance.AddRubys(val); break;
                case 4: break;
                case 7: break;
                case 10: break;
            }
            // The key and value are reset after paying, so the same reward is not granted on the
            // next menu load.
            RewardManager.SetRewardKey(0);
            RewardManager.SetRewardValue(0);
        }

        yield return new WaitForSeconds(2f);

        if (protectScreen.activeSelf)
        {
            protectScreen.SetActive(false);
        }
        // On the first visit only, the daily bonus listener is registered and the visit count is
        // set to 1.
        int visitCount = PlayerPrefs.GetInt("VISIT_GAME", 0);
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
