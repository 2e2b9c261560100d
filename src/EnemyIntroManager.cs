/*
 * Holds EnemyIntro records keyed by stage and level index, and shows the matching record on a
 * panel through EnemyIntroBehaviour. Show activates the panel and the behaviour object before
 * filling the card. The close button deactivates the manager's own object and then raises
 * OnCompletedCloseBtn, while Hide only turns off the panel.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// An entry edited in the inspector. stageIndex and levelIndex together select it, and level drives
/// the skull row.
/// </summary>
[Serializable]
public class EnemyIntro
{
    public int stageIndex;
    public int levelIndex;
    public AnimationClip animClip;
    public TextAsset textAsset;
    public string zombieName;
    public int level;
    public GameObject zombiePrefab;
}

public class EnemyIntroManager : InstanceManager<EnemyIntroManager>
{
    public Button closeBtn;

    public GameObject panel;

    public EnemyIntroBehaviour enemyIntroBehaviour;

    public Action OnCompletedCloseBtn;

    void Start()
    {
        closeBtn.onClick.AddListener(delegate
        {
            // The object is hidden before the callback runs, so the callback sees it inactive.
            this.gameObject.SetActive(false);
            if (OnCompletedCloseBtn == null)
            {
                return;
            }
            OnCompletedCloseBtn();
        });
    }

    public EnemyIntro[] enemyIntros;

    public void Show(int stageIndex, int levelIndex)
    {
        if (!panel.activeSelf)
        {
            panel.SetActive(true);
        }
        EnemyIntro intro = null;
        // The loop has no break, so when stage and level pairs repeat, the last entry wins.
        // HasEnemyIntro stops at the first match.
        foreach (var item in enemyIntros)
        {
            if (item.levelIndex == levelIndex && item.stageIndex == stageIndex)
            {
                intro = item;
            }
        }
        if (!enemyIntroBehaviour.gameObject.activeSelf)
        {
            enemyIntroBehaviour.gameObject.SetActive(true);
        }
        enemyIntroBehaviour.Intro(intro);
    }

    public bool HasEnemyIntro(int stageIndex, int levelIndex)
    {
        foreach (var item in enemyIntros)
        {
            if (item.stageIndex == stageIndex && item.levelIndex == levelIndex)
            {
                return true;
            }
        }
        return false;
    }

    public void Hide()
    {
        if (panel.activeSelf)
        {
            panel.SetActive(false);
        }
    }

    protected void OnDestroy()
    {
        // Clears every listener on closeBtn, not only the one added in Start.
        closeBtn.onClick.RemoveAllListeners();
    }
}
