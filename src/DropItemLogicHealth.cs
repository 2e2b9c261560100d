/*
 * Drops health items from a list, in order, when the player's health falls to a threshold fraction
 * of maximum. Once a drop is queued the logic disarms itself. It rearms on an HP-drop-received
 * event, which also moves to the next list entry, or on a successful revive, which keeps the same
 * entry. Each drop goes into the manager's waiting bucket at the first accepted position past the
 * zombies born so far. When every entry is used, health changes do nothing.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

[DataContract]
[System.Serializable]
public class DropItemLogicHealth : DropItemLogicBase {

	#region Variables
	[DataMember]
	public List<ItemDropInformation> _informations;
	[Header("DropItemLogicHealth")]
	[DataMember]
	public float _healthPercentToDropHPItem = 0.5f;
	#endregion

	#region Unity Callbacks
	public override void Init ()
	{
		base.Init ();
	}

	protected override void RegisterListener ()
	{
		base.RegisterListener ();
		EventManager.Instance.AddListener<OnPlayerHealthChange>(OnPlayerHealthChange);
		EventManager.Instance.AddListener<OnPlayerReceiveHPDrop> (OnPlayerReceiveHPDropSuccess);
	}
	#endregion

	#region Event Callbacks
	void OnPlayerReceiveHPDropSuccess (OnPlayerReceiveHPDrop eventParam)
	{
		IsActive = true;
		// Advancing here, not when queuing, means an entry queued but never received is offered
		// again after a revive.
		currentItemIndex += 1;
	}

	void OnPlayerHealthChange (OnPlayerHealthChange eventParam)
	{
		if (!IsActive)
			return;
		if (IsDropAllItems ())
			return;

		// At or below the threshold triggers a drop: 40 of 100 is 0.4, under the default 0.5.
		float hpPercent = eventParam.currentHealth / eventParam.maxHealth;
		if (hpPercent > _healthPercentToDropHPItem)
			return;
		

		// Calculate exact position
		int droppingPos = _currentWave.GetTotalZombieBorned();
		ReturnResult dropResult = ReturnResult.Fail;
		while (dropResult == ReturnResult.Fail) {
			droppingPos += 1;
			dropResult = DroppingItemManager.Instance.AddDropItemToWaitingBucket (droppingPos, _informations [currentItemIndex]);
		}
		// Disarmed so later health changes queue nothing more until an HP-drop event or a revive
		// rearms it.
		IsActive = false;
	}
	bool IsDropAllItems ()
	{
		return currentItemIndex >= _informations.Count;
	}

	protected override void OnReviveSuccess (OnReviveSuccess eventParam)
	{
		IsActive = true;
	}
	#endregion

	protected override void DebugAllItems ()
	{
		for (int i = 0; i < _informations.Count; i++) {
			TalvoNia.LogFormat ("=========DropItemLogicHealth========Item: {0} - Chance: {1} - Amount: {2} - _healthPercentToDropHPItem: {3}",
				_informations [i]._type.ToString (), 
				_informations [i]._chance,
				_informations [i]._amounts,
				_healthPercentToDropHPItem);

		}
	}
}
