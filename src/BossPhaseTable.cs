/// <summary>
/// A boss's phases as its scene holds them, by ascending health fraction; the boss only reads
/// the table.
/// </summary>
public class BossPhaseTable : BossPhase
{
    public BossPhaseInfo[] phases;

    public override BossPhaseInfo[] GetBossPhaseInfos()
    {
        return phases;
    }
}
