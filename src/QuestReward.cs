using System;
using System.Runtime.Serialization;

/// <summary>
/// An amount of gold or rubies paid when a quest target is claimed.
/// </summary>
[Serializable]
[DataContract]
public class QuestReward
{
    [DataMember]
    public QuestRewardType rewardType;
    [DataMember]
    public int amount;
}
