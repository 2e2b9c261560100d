/*
 * Schedules one item drop at a set wave and subwave, placed a set number of zombie spawns into it.
 * On each subwave change it compares the 1-based settings with the 0-based current indices. On a
 * match it puts the item in the manager's waiting bucket at the first accepted position after the
 * offset. It then marks itself done and ignores later changes.
 */
using UnityEngine;
using System;
using System.Runtime.Serialization;

[DataContract]
[System.Serializable]
public class DropItemLogicExactWave : DropItemLogicBase {
	#region Variables
	[DataMember]
	public ItemDropInformation information;

	[DataMember]
	public ExactWaveInformation exactWaveInformation;
	bool IsActived = false;
	#endregion


	#region Unity Callbacks
	public override void Init ()
	{
		base.Init ();
	}
	protected override void RegisterListener ()
	{
		base.RegisterListener ();
		EventManager.Instance.AddListener<OnSubWaveChange>(OnSubWaveChange);
	}
	#endregion

	#region Event Callbacks
	protected void OnSubWaveChange (OnSubWaveChange eventParam)
	{
		if (IsActived)
			return;

		int currentWave = _currentWave.CurrentWaveIndex;
		int currentSubwave = eventParam.currentSubWaveIndex;
		int currentZombieNumber = eventParam.subWave.zombieNumber.zombieNumber;

		// Settings are 1-based: wave 2, subWave 1 matches wave index 1 and subwave index 0.
		if (currentWave != exactWaveInformation.wave - 1 || currentSubwave != exactWaveInformation.subWave - 1)
			return;

		// Calculate exact position
		int droppingPos = _currentWave.GetTotalZombieBorned() + exactWaveInformation.afterHowManyZombieSpawned;
		ReturnResult dropResult = ReturnResult.Fail;
		// Each failed add moves one position on: 10 born plus offset 5 tries 16, then 17, and so
		// on until the manager accepts.
		while (dropResult == ReturnResult.Fail)
		{
			droppingPos += 1;
			dropResult = DroppingItemManager.Instance.AddDropItemToWaitingBucket (droppingPos, information);				
		}
		IsActived = true;
	}
	#endregion

	protected override void DebugAllItems ()
	{
		TalvoNia.LogFormat ("=========DropItemLogicExactWave========Item: {0} - Chance: {1} - Amount: {2} - Wave: {3} - Subwave: {4}", information._type.ToString (), information._chance, information._amounts, exactWaveInformation.wave, exactWaveInformation.subWave);
	}
}
