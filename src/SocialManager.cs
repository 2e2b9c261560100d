/*
 * Declares an empty component deriving from SingletonBehaviour keyed on itself.
 */
using UnityEngine;


public class SocialManager : SingletonBehaviour<SocialManager>
{
}
