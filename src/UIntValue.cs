/*
 * Holds a uint as a property value of Kind 2. It can be set from boxed objects or copied, with
 * conversion, from other value kinds.
 */
using System;

internal sealed class UIntValue : PropertyValue
{
	private uint value;

	public UIntValue ()
	{
	}

	public uint GetValue ()
	{
		return this.value;
	}

	public void SetValue (uint value)
	{
		this.value = value;
	}

	public override object GetBoxedValue ()
	{
		return this.GetValue ();
	}

	/// <summary>
	/// Short, int, long, ulong, float and double values are narrowed with explicit casts, which
	/// wrap in an unchecked context instead of throwing. For example, an int of -1 becomes
	/// 4294967295. Other types go through Convert.ToUInt32, which throws OverflowException for
	/// values out of range.
	/// </summary>
	public override void SetBoxedValue (object value)
	{
		if (value is short) {
			this.SetValue ((uint)(short)value);
			return;
		}
		if (value is int) {
			this.SetValue ((uint)(int)value);
			return;
		}
		if (value is long) {
			this.SetValue ((uint)(long)value);
			return;
		}
		if (value is ulong) {
			this.SetValue ((uint)(ulong)value);
			return;
		}
		if (value is float) {
			this.SetValue ((uint)(float)value);
			return;
		}
		if (value is double) {
			this.SetValue ((uint)(double)value);
			return;
		}
		this.SetValue (Convert.ToUInt32 (value));
	}

	public override PropertyValue Clone ()
	{
		UIntValue clone = new UIntValue ();
		clone.SetValue (this.value);
		clone.SetMetadata (base.GetMetadata ());
		return clone;
	}

	public override int Kind
	{
		get { return 2; }
	}

	/// <summary>
	/// Copies the metadata first, then converts according to src.Kind. An unlisted kind throws
	/// ArgumentOutOfRangeException with the metadata already replaced. Signed, 64-bit, decimal and
	/// floating sources are narrowed with explicit casts.
	/// </summary>
	public override PropertyValue CopyValueFrom (PropertyValue src)
	{
		base.SetMetadata (src.GetMetadata ());
		switch (src.Kind) {
		case 19:
			// Convert.ToByte maps true to 1 and false to 0.
			this.SetValue (Convert.ToByte (((BooleanValue)src).GetValue ()));
			break;
		case 10:
			this.SetValue (((ByteVariant)src).ByteValue);
			break;
		case 13:
			this.SetValue ((uint)((Int16Variant)src).Int16Value);
			break;
		case 8:
			this.SetValue ((uint)((DecimalValue)src).GetValue ());
			break;
		case 4:
			this.SetValue ((uint)((SByteVariant)src).SByteValue);
			break;
		case 20:
			this.SetValue (((UInt16Variant)src).UInt16Value);
			break;
		case 2:
			this.SetValue (((UIntValue)src).GetValue ());
			break;
		case 7:
			this.SetValue ((uint)((Int64Variant)src).Int64Value);
			break;
		case 11:
			this.SetValue (((UInt16Value)src).GetValue ());
			break;
		case 22:
			this.SetValue (Convert.ToUInt32(((EnumVariant)src).EnumValue));
			break;
		case 5:
			this.SetValue (Convert.ToUInt32(((ObjectVariant)src).ObjectValue));
			break;
		case 15:
			this.SetValue ((uint)(int)((IntPtrValue)src).GetValue ());
			break;
		case 18:
			this.SetValue ((uint)((UIntPtrValue)src).GetValue ());
			break;
		case 21:
			this.SetValue ((uint)((FloatValue)src).GetValue ());
			break;
		case 12:
			this.SetValue ((uint)((DoubleVariant)src).DoubleValue);
			break;
		default:
			throw new ArgumentOutOfRangeException ();
		}
		return this;
	}
}
