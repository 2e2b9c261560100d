using System.Collections;
using UnityEngine;

/// <summary>
/// Runs the GamePlay level: Inits the scene's DropItemLogic components, shows the 3-2-1-GO ready
/// countdown, raises OnShowUpReadyEnd, shows the wave progress bar and starts the level's waves.
/// When the waves' zombies are all dead the victory notice shows; when the player dies the waves
/// stop and the end-game notice shows. The first of the two raises OnGamePlayEnding.
/// </summary>
public class GameLevelController : MonoBehaviour
{
    private static GameLevelController instance;

    public static GameLevelController Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<GameLevelController>();
            }
            return instance;
        }
    }

    public WaveRoot levelWave;
    public WaveProgressBar waveProgressBar;

    private bool isGameEnded;

    private void Awake()
    {
        levelWave.OnAllZombiesDead += OnAllZombiesDead;
        EventManager.Instance.AddListener<OnPlayerDead>(OnPlayerDead);
    }

    private void OnDestroy()
    {
        EventManager.Instance.RemoveListener<OnPlayerDead>(OnPlayerDead);
    }

    public WaveRoot GetCurrentLevelWave()
    {
        return levelWave;
    }

    private IEnumerator Start()
    {
        InitDropItemLogics();

        yield return StartCoroutine(NotificationReadyGame.ShowUp());
        EventManager.Instance.TriggerEvent(new OnShowUpReadyEnd());

        waveProgressBar.EnableWaveProgressBar();
        levelWave.StartWaves();
    }

    private void InitDropItemLogics()
    {
        var dropItemLogics = FindObjectsOfType<DropItemLogicBase>();
        foreach (var dropItemLogic in dropItemLogics)
        {
            dropItemLogic.Init();
        }
    }

    private void OnAllZombiesDead()
    {
        if (isGameEnded)
        {
            return;
        }

        isGameEnded = true;
        EventManager.Instance.TriggerEvent(new OnGamePlayEnding());
        StartCoroutine(NotificationVictory.ShowUp());
    }

    private void OnPlayerDead(OnPlayerDead eventParam)
    {
        if (isGameEnded)
        {
            return;
        }

        isGameEnded = true;
        levelWave.StopWaves();
        EventManager.Instance.TriggerEvent(new OnGamePlayEnding());
        StartCoroutine(NotificationEndGame.ShowUp());
    }
}
