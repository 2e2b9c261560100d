/// <summary>
/// Upgrade record holding an attribute type and its numeric value.
/// </summary>
public class BaseAttributeInfor : BaseInfor
{
    public ATTRIBUTE_TYPE type;
    public float attributeValue;
}
