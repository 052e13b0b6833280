/// <summary>
/// Formats an int with group separators, e.g. 1234567 becomes 1,234,567 in English cultures.
/// </summary>
public static class TextUtilities
{
	public static string NumberStandardization(int number)
	{
		return string.Format("{0:n0}", number);
	}
}
