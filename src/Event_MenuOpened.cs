/*
 * Event payload carrying the Menu instance the event refers to.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Event_MenuOpened : IEventParameterBase
{
    public Menu menu;
}
