/*
 * Contract for belt panels: show, hide and draw a progress fraction.
 */
using UnityEngine;

public abstract class BaseBeltPanel : MonoBehaviour {
    public abstract void Active ();
    public abstract void DeActive ();
    public abstract void ShowProgress (float progress);
}
