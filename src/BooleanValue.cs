using System;

internal sealed class BooleanValue : PropertyValue
{
	private bool value;

	public bool GetValue ()
	{
		return this.value;
	}

	public void SetValue (bool value)
	{
		this.value = value;
	}

	public override object GetBoxedValue ()
	{
		return this.GetValue ();
	}

	public override void SetBoxedValue (object value)
	{
		this.SetValue (Convert.ToBoolean (value));
	}

	public override int Kind
	{
		get { return 19; }
	}
}
