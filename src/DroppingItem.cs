/*
 * Base for timed pickups. On enable it takes the manager's shared lifetime and use delay unless
 * the item overrides them. A coroutine then waits the delay, calls Use and plays the dropping_item
 * animation if an Animator is present. After waiting the lifetime it hands the object back to the
 * spawner. Disabling stops the coroutine, so an object disabled early skips the remaining steps.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Dropping item.
/// </summary>
public class DroppingItem : PowerUpItem {
    public float lifeTime;
    public float intervalDelayUsing;

    public DROPPING_ITEM droppingItem;

    protected virtual void OnEnable() {
        Init();
        StartCoroutine(Execute());
    }

    void Init()
    {
        if (DroppingItemManager.Instance == null) return;
        if (DroppingItemManager.Instance.useCommonSettings && !OverrideCommonSettings) {
            lifeTime = DroppingItemManager.Instance.lifeTime;
            intervalDelayUsing = DroppingItemManager.Instance.intervalItemDelayUsing;
        }
    }

    protected virtual IEnumerator Execute() {
        yield return new WaitForSeconds (intervalDelayUsing);
        Use();

        Animator anim = GetComponent<Animator> ();
        if (anim != null) 
        { 
            anim.Play ("dropping_item");
        }
        yield return new WaitForSeconds (lifeTime);
        SpawnerManager.Instance.Destroy(gameObject);
    }

    public virtual void SetItemValue(float value) { }

    void OnDisable() {
        StopAllCoroutines();
    }
}
