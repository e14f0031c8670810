using System;

internal sealed class ObjectVariant : PropertyValue
{
	public object ObjectValue { get; set; }

	public override object GetBoxedValue ()
	{
		return this.ObjectValue;
	}

	public override void SetBoxedValue (object value)
	{
		this.ObjectValue = value;
	}

	public override int Kind
	{
		get { return 5; }
	}
}
