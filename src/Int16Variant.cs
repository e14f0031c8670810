using System;

internal sealed class Int16Variant : PropertyValue
{
	public short Int16Value { get; set; }

	public override object GetBoxedValue ()
	{
		return this.Int16Value;
	}

	public override void SetBoxedValue (object value)
	{
		this.Int16Value = Convert.ToInt16 (value);
	}

	public override int Kind
	{
		get { return 13; }
	}
}
