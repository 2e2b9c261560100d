/// <summary>
/// Empty event payload; the event type alone carries the meaning.
/// </summary>
public class OnGamePlayEnding : IEventParameterBase
{
}
