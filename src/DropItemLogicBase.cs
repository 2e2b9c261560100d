using System;
using System.Runtime.Serialization;
using UnityEngine;

[Serializable]
[DataContract]
/// <summary>
/// Drop item logic base. Plese dont fix it. Please Extend your own drop item logic and put it to Drop Item Logic base. The just find it in Game Level Controller and init it in case of you want to use it.
/// </summary>
public class DropItemLogicBase : MonoBehaviour {

    protected WaveRoot _currentWave;
    protected int _totalZombies;
    protected int currentItemIndex;
    /// <summary>
    /// Subclasses use this flag to pause drop scheduling until the next trigger event.
    /// </summary>
    protected bool IsActive = true;

    /// <summary>
    /// Needs GameLevelController and EventManager to be ready. Subclasses must call base.Init so
    /// the wave and listeners are set.
    /// </summary>
    public virtual void Init() {
        _currentWave = GameLevelController.Instance.GetCurrentLevelWave();
        _totalZombies = _currentWave.TotalZombies;
        RegisterListener();
    }

    protected virtual void RegisterListener() {
        EventManager.Instance.AddListener<OnReviveSuccess>(this.OnReviveSuccess);
    }

    protected virtual void DebugAllItems () {
    }

    protected virtual void OnReviveSuccess(OnReviveSuccess eventParam) {
    }
}
