/// <summary>
/// Marks the per-level information of anything the player can equip.
/// </summary>
public interface IEquipmentInfor
{
}
