using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the quests as the scene sets them and Inits them once. It outlives scene loads (a later
/// copy gives way), so the quests keep counting in gameplay; its notice shows when a quest reaches
/// a target, and ShowQuestList fills questGrid with questRowPrefab rows whose claim pays the target.
/// </summary>
public class GameQuestManager : MonoBehaviour
{
    public static GameQuestManager Instance { get; private set; }

    public List<BaseQuestInfoItem> questItems = new List<BaseQuestInfoItem>();
    public Sprite[] icons;
    /// <summary>
    /// While false, the gameplay quests (kills, combos) do not count.
    /// </summary>
    public bool canCalculateProgress = true;

    [Header("Notification")]
    public GameObject notificationPanel;
    public Image notificationIcon;
    public TextMeshProUGUI notificationText;
    public float notificationDuration = 2f;

    [Header("Quest list")]
    public Grid questGrid;
    public ListQuestItem questRowPrefab;

    private Coroutine hideNotification;

    private void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Inits in Start, after the scene has filled the quest list; a copy that gave way inits none.
    /// </summary>
    private void Start()
    {
        if (Instance != this)
        {
            return;
        }
        foreach (BaseQuestInfoItem quest in questItems)
        {
            quest.Init();
        }
    }

    public bool IsCanCalculateProgress()
    {
        return canCalculateProgress;
    }

    public Sprite GetIcon(int index)
    {
        return icons[index];
    }

    /// <summary>
    /// Shows the quest's icon and title for notificationDuration seconds of real time; a new
    /// notice replaces the one on screen.
    /// </summary>
    public void ShowQuestNotification(int iconIndex, string title)
    {
        Debug.Log("Quest completed: " + title);
        notificationIcon.sprite = GetIcon(iconIndex);
        notificationText.text = title;
        notificationPanel.SetActive(true);
        if (hideNotification != null)
        {
            StopCoroutine(hideNotification);
        }
        hideNotification = StartCoroutine(HideNotification());
    }

    private IEnumerator HideNotification()
    {
        yield return new WaitForSecondsRealtime(notificationDuration);
        notificationPanel.SetActive(false);
        hideNotification = null;
    }

    /// <summary>
    /// Fills questGrid with one row per quest, in list order; a click on a row's claim button pays
    /// that quest's reached target and redraws the row.
    /// </summary>
    public void ShowQuestList()
    {
        questGrid.Destroy();
        questGrid.onItemLoaded = item => ((ListQuestItem) item).SetQuest(questItems[item.Index]);
        questGrid.onItemSelected = ClaimQuestReward;
        questGrid.Create(questItems.Count, questRowPrefab);
    }

    private void ClaimQuestReward(AddComponent.ListItemBase item)
    {
        questItems[item.Index].ClaimReward();
        item.Refresh();
    }
}
