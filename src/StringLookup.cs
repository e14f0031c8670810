/// <summary>
/// Stand-in for the program's hidden string table. It decodes nothing and holds no text: each
/// lookup returns the id's digits, so every name stays distinct and labels and titles show numbers.
/// </summary>
internal static class StringLookup
{
	internal static string GetString(int id)
	{
		return id.ToString();
	}
}
