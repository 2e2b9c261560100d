/// <summary>
/// The two currencies.
/// </summary>
public enum MoneyType
{
    Gold,
    Ruby
}
