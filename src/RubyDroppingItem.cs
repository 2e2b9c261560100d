/*
 * Replaces the base timed use with a flight to the UI. It waits the fade interval of the Coin
 * component on the same object, then flies the ruby in world space at constant speed toward the
 * point under the UI ruby counter. On arrival it calls Use, which runs the base Use and adds
 * bonusRubys to the player, then returns the object to the spawner.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Ruby dropping item.
/// </summary>
public class RubyDroppingItem : DroppingItem {
    [Header("RubyDroppingItem")]
    public int bonusRubys;

    void Awake() {
        droppingItem = DROPPING_ITEM.RUBY;
    }

    public override void Use()
    {
        base.Use();
        Finder.Instance.gamePlayerManager.AddGoldAndRuby (0, bonusRubys);
    }

    protected override IEnumerator Execute ()
    {
        yield return new WaitForSeconds (gameObject.GetComponent<Coin>().intervalFading); 
        MoveToRubyUI (Use);
    }

    public override void SetItemValue(float value) {
        base.SetItemValue(value);
        // The float value is truncated, so 4.7 gives 4 rubies.
        bonusRubys = (int)value;
    }

    void MoveToRubyUI (Action callbackCompleteMove)
    {
        var ruby = gameObject;
        ruby.GetComponentInChildren<SpriteRenderer>().sortingLayerName = "Default";
        // Convert target ruby position from UI position to game play position
        Vector3 pos;
        // Takes the UI target's transform position as a screen point and projects it through the
        // main camera onto that rect's plane, giving a world point for the path to end at.
        RectTransformUtility.ScreenPointToWorldPointInRectangle (GamePlayMenu.Instance.rubyTargetPosition.rectTransform, GamePlayMenu.Instance.rubyTargetPosition.transform.position, Camera.main, out pos);

        Vector3[] path = new Vector3[] {
            ruby.transform.position,
            pos
        };

        // Drawn on the Camera sorting layer while flying, then set back to Default before despawn.
        ruby.GetComponentInChildren<SpriteRenderer> ().sortingLayerName = "Camera";

        // With SetSpeedBased, the duration of 20 is read as a speed in units per second, so flight
        // time grows with distance.
        ruby.transform.
        DOPath(
            path:path, duration:20,
            pathType: PathType.Linear,
            pathMode: PathMode.Ignore
        ).
        SetSpeedBased ().
        SetEase (Ease.Linear).
        OnComplete (delegate() {
            ruby.GetComponentInChildren<SpriteRenderer> ().sortingLayerName = "Default";
            if (callbackCompleteMove != null)
                callbackCompleteMove ();
            SpawnerManager.Instance.Destroy (ruby);
        });
    }
}
