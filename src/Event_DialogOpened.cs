/*
 * Event payload carrying the Dialog instance the event refers to.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Event_DialogOpened : IEventParameterBase
{
    public Dialog dialog;
}
