/*
 * Base class that caches the object's Animator in an Awake that subclasses can override.
 */
using UnityEngine;

public class BaseAnimatorController : MonoBehaviour
{
    protected Animator animator;

    protected virtual void Awake()
    {
        animator = gameObject.GetComponent<Animator>();
    }
}
