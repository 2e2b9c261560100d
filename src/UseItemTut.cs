/// <summary>
/// Tutorial type that adds nothing, so all of its behaviour comes from BaseTut.
/// </summary>
public class UseItemTut : BaseTut
{
}
