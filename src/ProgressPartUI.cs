/*
 * Shows progress by turning on the first N parts in order, where N is the progress fraction times
 * the part count, rounded. A call that yields the same N as the previous one changes nothing.
 */
using UnityEngine;

public class ProgressPartUI : MonoBehaviour
{
    [Header("[UI Parts, must arrange with order from small to big, off -> on]")]
    public GameObject[] parts;
    public bool IsReverse;

    private int _partsCount;
    private bool IsInited = true;
    /// <summary>
    /// Starting at int.MaxValue makes the first call always apply.
    /// </summary>
    private int _lastPartMustEnableNumbers = int.MaxValue;


    void Awake()
    {
        _partsCount = parts.Length;
        if (_partsCount <= 0) { IsInited = false; Debug.Log("Progress parts UI is need atleast 1 part to continue"); return; }
    }

    public void SetProgress(float current, float max)
    {
        if (!IsInited) { return; }

        // Float division by a zero max with a positive current gives infinity, which clamps to
        // full.
        float progress = Mathf.Clamp01(current / max);
        // For example, 4 parts with current 2 of max 3 gives 2.67, which rounds to 3 parts on.
        int partsMustEnableNumbers = Mathf.RoundToInt(_partsCount * progress);

        if (_lastPartMustEnableNumbers == partsMustEnableNumbers) { return; }
        _lastPartMustEnableNumbers = partsMustEnableNumbers;

        // All parts go off, then the first N go on; current above max turns them all on.
        SetActiveParts(false, _partsCount);
        SetActiveParts(true, partsMustEnableNumbers);
    }

    void SetActiveParts(bool enable, int partsNumber)
    {
        for (int i = 0; i < partsNumber; i++) { parts[i].SetActive(enable); }
    }
}
