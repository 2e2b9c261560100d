/// <summary>
/// Game-wide tuning values. The maxima are the full lengths of the enemy intro's rating bars.
/// </summary>
public class GameConfig
{
    private static GameConfig instance;

    public static GameConfig Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameConfig();
            }
            return instance;
        }
    }

    public float maxZombieDam = 100f;
    public float maxZombieHealth = 1000f;
    public float maxZombieSpeed = 5f;
}
