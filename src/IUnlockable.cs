/// <summary>
/// Something bought once before it can be used and upgraded.
/// </summary>
public interface IUnlockable
{
    void Unlock();
}
