using System;

internal sealed class SByteVariant : PropertyValue
{
	public sbyte SByteValue { get; set; }

	public override object GetBoxedValue ()
	{
		return this.SByteValue;
	}

	public override void SetBoxedValue (object value)
	{
		this.SByteValue = Convert.ToSByte (value);
	}

	public override int Kind
	{
		get { return 4; }
	}
}
