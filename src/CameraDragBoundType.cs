/// <summary>
/// Where the map camera's drag limits come from: the bounds set by hand, or a RectTransform's
/// size.
/// </summary>
public enum CameraDragBoundType
{
    BY_BOUNDS = 0,
    BY_RECT_TRANSFORM = 1
}
