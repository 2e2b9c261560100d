/// <summary>
/// The player's gold and rubies, saved through PlayerPrefsManager. Every change raises OnGoldChange
/// or OnRubyChange with the change and the new total.
/// </summary>
public class MoneySystem
{
    private const string GoldKey = "TOTAL_GOLDS";
    private const string RubyKey = "TOTAL_RUBYS";

    private static MoneySystem instance;

    public static MoneySystem Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new MoneySystem();
            }
            return instance;
        }
    }

    public int GetGolds()
    {
        return PlayerPrefsManager.GetInt(GoldKey, 0);
    }

    public int GetRubys()
    {
        return PlayerPrefsManager.GetInt(RubyKey, 0);
    }

    /// <summary>
    /// A negative amount spends gold.
    /// </summary>
    public void AddGolds(int amount)
    {
        int total = GetGolds() + amount;
        PlayerPrefsManager.SetInt(GoldKey, total);
        EventManager.Instance.TriggerEvent(new OnGoldChange { changeAmounts = amount, currentTotalGolds = total });
    }

    /// <summary>
    /// A negative amount spends rubies.
    /// </summary>
    public void AddRubys(int amount)
    {
        int total = GetRubys() + amount;
        PlayerPrefsManager.SetInt(RubyKey, total);
        EventManager.Instance.TriggerEvent(new OnRubyChange { changeAmounts = amount, currentTotalRubys = total });
    }
}
