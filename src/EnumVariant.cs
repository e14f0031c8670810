using System;

internal sealed class EnumVariant : PropertyValue
{
	public Enum EnumValue { get; set; }

	public override object GetBoxedValue ()
	{
		return this.EnumValue;
	}

	public override void SetBoxedValue (object value)
	{
		this.EnumValue = (Enum)value;
	}

	public override int Kind
	{
		get { return 22; }
	}
}
