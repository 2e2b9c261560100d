/// <summary>
/// Currency a quest reward pays.
/// </summary>
public enum QuestRewardType
{
    Gold,
    Ruby
}
