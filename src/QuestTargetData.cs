using System;
using System.Runtime.Serialization;

/// <summary>
/// One step of a quest: the progress value to reach and what claiming it pays.
/// </summary>
[Serializable]
[DataContract]
public class QuestTargetData
{
    [DataMember]
    public int target;
    [DataMember]
    public QuestReward[] rewards = new QuestReward[0];
}
