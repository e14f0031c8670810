using System;

internal sealed class ByteVariant : PropertyValue
{
	public byte ByteValue { get; set; }

	public override object GetBoxedValue ()
	{
		return this.ByteValue;
	}

	public override void SetBoxedValue (object value)
	{
		this.ByteValue = Convert.ToByte (value);
	}

	public override int Kind
	{
		get { return 10; }
	}
}
