/*
 * Event payload with a flag telling listeners whether the player was hurt.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class OnPlayerCompleteStageLevel : IEventParameterBase
{
    public bool IsHurt;
}
