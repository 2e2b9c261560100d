/*
 * Vision item record for night vision with no fields of its own.
 */
using UnityEngine;

public class NightVisionInfor : BaseItemVisionInformation
{
    
}
