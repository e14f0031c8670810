using System;

internal sealed class UIntPtrValue : PropertyValue
{
	private UIntPtr value;

	public UIntPtr GetValue ()
	{
		return this.value;
	}

	public void SetValue (UIntPtr value)
	{
		this.value = value;
	}

	public override object GetBoxedValue ()
	{
		return this.GetValue ();
	}

	public override void SetBoxedValue (object value)
	{
		this.SetValue ((UIntPtr)value);
	}

	public override int Kind
	{
		get { return 18; }
	}
}
