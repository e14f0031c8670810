/*
 * Holds a float as a property value of Kind 21. It can be set from a boxed object or copied, with
 * conversion, from other value kinds.
 */
using System;

internal sealed class FloatValue : PropertyValue
{
	private float value;

	public FloatValue ()
	{
	}

	public float GetValue ()
	{
		return this.value;
	}

	public void SetValue (float value)
	{
		this.value = value;
	}

	public override object GetBoxedValue ()
	{
		return this.GetValue ();
	}

	public override void SetBoxedValue (object value)
	{
		// Convert.ToSingle throws for objects that cannot be converted.
		this.SetValue (Convert.ToSingle (value));
	}

	public override PropertyValue Clone()
	{
		FloatValue clone = new FloatValue ();
		clone.SetValue (this.value);
		clone.SetMetadata (base.GetMetadata ());
		return clone;
	}

	public override int Kind
	{
		get { return 21; }
	}

	/// <summary>
	/// Metadata is taken from src before the switch runs. An unsupported kind therefore throws
	/// ArgumentOutOfRangeException after the metadata has already changed. Decimal and double
	/// sources are narrowed to float with explicit casts.
	/// </summary>
	public override PropertyValue CopyValueFrom(PropertyValue src)
	{
		base.SetMetadata (src.GetMetadata ());
		switch (src.Kind)
		{
			case 21:
				this.SetValue (((FloatValue)src).GetValue ());
				break;
			case 10:
				this.SetValue (((ByteVariant)src).ByteValue);
				break;
			case 13:
				this.SetValue (((Int16Variant)src).Int16Value);
				break;
			case 8:
				this.SetValue ((float)((DecimalValue)src).GetValue ());
				break;
			case 7:
				this.SetValue (((Int64Variant)src).Int64Value);
				break;
			case 4:
				this.SetValue (((SByteVariant)src).SByteValue);
				break;
			case 20:
				this.SetValue (((UInt16Variant)src).UInt16Value);
				break;
			case 2:
				this.SetValue (((UIntValue)src).GetValue ());
				break;
			case 11:
				this.SetValue (((UInt16Value)src).GetValue ());
				break;
			case 12:
				this.SetValue ((float)((DoubleVariant)src).DoubleValue);
				break;
			case 22:
				this.SetValue (Convert.ToSingle(((EnumVariant)src).EnumValue));
				break;
			case 5:
				this.SetValue ((float)((ObjectVariant)src).ObjectValue);
				break;
			default:
				throw new ArgumentOutOfRangeException ();
		}
		return this;
	}
}
