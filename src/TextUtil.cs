/// <summary>
/// String helpers for a null-or-whitespace test and a conversion that returns "null" for null.
/// </summary>
public class TextUtil {

	public static bool Empty(string text) {
		return (text == null) || text.Trim().Equals(string.Empty);
	}

	public static string ToString(object value) {
		return (value == null) ? "null" : value.ToString();
	}
}
