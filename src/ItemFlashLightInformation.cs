/*
 * Vision item record adding width and far values for the flashlight.
 */
using UnityEngine;

public class ItemFlashLightInformation : BaseItemVisionInformation
{
    public float flashLightWidth;
    public float flashLightFar;
}
