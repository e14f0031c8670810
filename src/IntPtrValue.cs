using System;

internal sealed class IntPtrValue : PropertyValue
{
	private IntPtr value;

	public IntPtr GetValue ()
	{
		return this.value;
	}

	public void SetValue (IntPtr value)
	{
		this.value = value;
	}

	public override object GetBoxedValue ()
	{
		return this.GetValue ();
	}

	public override void SetBoxedValue (object value)
	{
		this.SetValue ((IntPtr)value);
	}

	public override int Kind
	{
		get { return 15; }
	}
}
