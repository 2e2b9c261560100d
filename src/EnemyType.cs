/// <summary>
/// Kind of an enemy, reported with its death (quests count kills per kind).
/// </summary>
public enum EnemyType
{
    Zombie_Normal,
    Zombie_Fly,
    Zombie_Bomber,
    Zombie_Dracula,
    Zombie_Guard,
    Zombie_Healer,
    Zombie_IronMan,
    Zombie_Tank,
    Zombie_Thrower
}
