using System;

internal sealed class DecimalValue : PropertyValue
{
	private decimal value;

	public decimal GetValue ()
	{
		return this.value;
	}

	public void SetValue (decimal value)
	{
		this.value = value;
	}

	public override object GetBoxedValue ()
	{
		return this.GetValue ();
	}

	public override void SetBoxedValue (object value)
	{
		this.SetValue (Convert.ToDecimal (value));
	}

	public override int Kind
	{
		get { return 8; }
	}
}
