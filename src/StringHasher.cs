/// <summary>
/// Computes the 32-bit FNV-1a hash over UTF-16 code units. Null gives 0, and an empty string gives
/// 2166136261.
/// </summary>
internal sealed class StringHasher
{
	internal static uint ComputeFnv1aHash(string data)
	{
		uint hash = default(uint);
		if (data != null) {
			hash = 2166136261u;
			for (int i = 0; i < data.Length; i++) {
				hash = (data [i] ^ hash) * 16777619u;
			}
		}
		return hash;
	}
}
