/// <summary>
/// Marker for event payloads sent through EventManager; listeners are keyed by the payload's type.
/// </summary>
public interface IEventParameterBase
{
}
