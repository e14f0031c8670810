/// <summary>
/// Holds one shared zero-length array for each element type, created once per closed generic type.
/// </summary>
internal static class EmptyArrayCache<T0>
{
	public static readonly T0[] Empty = new T0[0];
}
