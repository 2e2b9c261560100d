using UnityEngine;

/// <summary>
/// Pays what the player collects during play straight into MoneySystem.
/// </summary>
public class GamePlayerManager : MonoBehaviour
{
    /// <summary>
    /// A zero amount is skipped, so collecting gold raises no ruby change and the other way round.
    /// </summary>
    public void AddGoldAndRuby(int gold, int ruby)
    {
        if (gold != 0)
        {
            MoneySystem.Instance.AddGolds(gold);
        }
        if (ruby != 0)
        {
            MoneySystem.Instance.AddRubys(ruby);
        }
    }
}
