using System;

internal sealed class UInt16Variant : PropertyValue
{
	public ushort UInt16Value { get; set; }

	public override object GetBoxedValue ()
	{
		return this.UInt16Value;
	}

	public override void SetBoxedValue (object value)
	{
		this.UInt16Value = Convert.ToUInt16 (value);
	}

	public override int Kind
	{
		get { return 20; }
	}
}
