using System;

internal sealed class UInt16Value : PropertyValue
{
	private ushort value;

	public ushort GetValue ()
	{
		return this.value;
	}

	public void SetValue (ushort value)
	{
		this.value = value;
	}

	public override object GetBoxedValue ()
	{
		return this.GetValue ();
	}

	public override void SetBoxedValue (object value)
	{
		this.SetValue (Convert.ToUInt16 (value));
	}

	public override int Kind
	{
		get { return 11; }
	}
}
