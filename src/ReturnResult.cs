/// <summary>
/// Outcome of a request that can be refused, such as queuing a drop on an occupied kill.
/// </summary>
public enum ReturnResult
{
    Success,
    Fail
}
