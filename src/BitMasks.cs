/// <summary>
/// Keeps only the top 8 bits of an int; -16777216 is 0xFF000000.
/// </summary>
internal static class BitMasks
{
	public static int KeepHighByte(int value)
	{
		return value & -16777216;
	}
}
