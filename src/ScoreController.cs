/*
 * Keeps a score that rises when an enemy dies, scaled by the current combo, and animates a
 * nine-digit counter toward it. Each added score resets a timer, and each frame eases the shown
 * value toward the target until the timer reaches intervalTime.
 */
using TMPro;
using UnityEngine;

public class ScoreController : MonoBehaviour
{
    private static ScoreController instance;

    public static ScoreController Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<ScoreController>();
            }
            return instance;
        }
    }

    [Header("Score Counter")]
    public TextMeshProUGUI textScore;
    public AnimationCurve scoreCounterCurve;

    private int currentScore;

    public int CurrentScore
    {
        get { return currentScore; }
        set { currentScore = value; }
    }

    private int countScore;

    private float scoreTimer;
    public float intervalTime = 0.5f;

    [Header("Configs")]
    public float comboScoreFactor = 0.1f;

    // Use this for initialization
    void Awake()
    {
        EventManager.Instance.AddListener<OnEnemyDead>(On_EnemyDead);
    }

    void OnDestroy()
    {
        EventManager.Instance.RemoveListener<OnEnemyDead>(On_EnemyDead);
    }

    // Update is called once per frame
    void Update()
    {
        scoreTimer += Time.deltaTime;
        IncreaseScore();
    }

    private void IncreaseScore()
    {
        if (scoreTimer >= intervalTime)
            return;
        // Lerps from the last shown value rather than the starting one, so each frame closes a
        // curve-weighted share of the remaining gap.
        countScore = Mathf.RoundToInt(Mathf.Lerp(countScore, CurrentScore, scoreCounterCurve.Evaluate(scoreTimer / intervalTime)));
        SetTextScore(countScore);
    }

    private void SetTextScore(int amount)
    {
        // Pads to nine digits and splits them into groups of three, so 1234 becomes 000 001 234.
        textScore.text = amount.ToString("D9").Insert(3, " ").Insert(7, " ");
    }

    public void AddScore(int amount)
    {
        CurrentScore += amount;
        scoreTimer = 0;
    }

    private void On_EnemyDead(OnEnemyDead parameters)
    {
        int score = parameters.deadEnemy.score;
        // With score 100, combo 5 and factor 0.1, this adds floor(50), for 150 in total.
        score += Mathf.FloorToInt(score * ComboController.Instance.GetCurrentCombo() * comboScoreFactor);
        AddScore(score);
    }
}
