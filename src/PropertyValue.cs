/// <summary>
/// A value of one kind, identified by its Kind code, that can be boxed, copied and converted.
/// </summary>
internal abstract class PropertyValue : ValueBase
{
	public abstract int Kind { get; }

	public abstract object GetBoxedValue();

	public abstract void SetBoxedValue(object value);

	/// <summary>
	/// A member-wise copy, metadata included.
	/// </summary>
	public virtual PropertyValue Clone()
	{
		return (PropertyValue)MemberwiseClone();
	}

	/// <summary>
	/// Takes src's metadata and boxed value.
	/// </summary>
	public virtual PropertyValue CopyValueFrom(PropertyValue src)
	{
		SetMetadata(src.GetMetadata());
		SetBoxedValue(src.GetBoxedValue());
		return this;
	}
}
