/// <summary>
/// Something that can keep its own settings instead of taking the shared ones of its manager.
/// </summary>
public interface IOverrideable
{
    bool OverrideCommonSettings { get; set; }
}
