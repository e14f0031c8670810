using System;

internal sealed class Int64Variant : PropertyValue
{
	public long Int64Value { get; set; }

	public override object GetBoxedValue ()
	{
		return this.Int64Value;
	}

	public override void SetBoxedValue (object value)
	{
		this.Int64Value = Convert.ToInt64 (value);
	}

	public override int Kind
	{
		get { return 7; }
	}
}
