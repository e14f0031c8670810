using System;

internal sealed class DoubleVariant : PropertyValue
{
	public double DoubleValue { get; set; }

	public override object GetBoxedValue ()
	{
		return this.DoubleValue;
	}

	public override void SetBoxedValue (object value)
	{
		this.DoubleValue = Convert.ToDouble (value);
	}

	public override int Kind
	{
		get { return 12; }
	}
}
