/*
 * After StartAttach, moves this object onto a target's position every frame. Once the target is
 * destroyed or deactivated, it destroys itself after delayHide seconds. Disabling the object stops
 * the following until StartAttach runs again.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.Events;

public class AttachComponent : MonoBehaviour
{
    protected Transform targetTransform;
    protected bool IsActive;
    public float delayHide = 3.5f;

    protected virtual void OnDisable()
    {
        IsActive = false;
    }

    public virtual void StartAttach(Transform target)
    {
        targetTransform = target;
        gameObject.transform.position = targetTransform.position;
        IsActive = true;
    }

    protected virtual void Update()
    {
        if (!IsActive) { return; }

        if (IsTargetGone())
        {
            Invoke("Hide", delayHide);
            return;
        }

        gameObject.transform.position = targetTransform.position;
    }

    protected virtual void Hide()
    {
        Destroy(gameObject);
    }

    protected virtual bool IsTargetGone()
    {
        // Unity's overloaded equality makes a destroyed target compare equal to null, so this
        // covers destruction as well as an unset target.
        if (targetTransform == null) { return true; }
        // Only the target's own active flag is checked, not whether a parent is inactive.
        if (!targetTransform.gameObject.activeSelf) { return true; }
        return false;
    }
}
