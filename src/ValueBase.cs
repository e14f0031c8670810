/// <summary>
/// Holds the metadata object of a value.
/// </summary>
internal abstract class ValueBase
{
	private object metadata;

	public object GetMetadata()
	{
		return metadata;
	}

	public void SetMetadata(object value)
	{
		metadata = value;
	}
}
