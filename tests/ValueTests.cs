using System;
using System.IO;
using Xunit;

public class ValueTests
{
	[Fact]
	public void CopyValueFromTakesTheMetadataAndConverts()
	{
		object metadata = new object();
		DecimalValue dec = new DecimalValue();
		dec.SetValue(2.5m);
		dec.SetMetadata(metadata);
		FloatValue f = new FloatValue();
		Assert.Same(f, f.CopyValueFrom(dec));
		Assert.Equal(2.5f, f.GetValue());
		Assert.Same(metadata, f.GetMetadata());
		Assert.Equal(2f, f.CopyValueFrom(new EnumVariant { EnumValue = SeekOrigin.End }).GetBoxedValue());
		Assert.Equal(1.5f, f.CopyValueFrom(new ObjectVariant { ObjectValue = 1.5f }).GetBoxedValue());

		UIntValue u = new UIntValue();
		BooleanValue flag = new BooleanValue();
		flag.SetValue(true);
		Assert.Equal(1u, u.CopyValueFrom(flag).GetBoxedValue());
		Assert.Equal(3u, u.CopyValueFrom(new DoubleVariant { DoubleValue = 3.9 }).GetBoxedValue());
		Assert.Equal(7u, u.CopyValueFrom(f.CopyValueFrom(new Int16Variant { Int16Value = 7 })).GetBoxedValue());
	}

	[Fact]
	public void UnknownKindThrowsAfterTheMetadataWasTaken()
	{
		object metadata = new object();
		BooleanValue flag = new BooleanValue();
		flag.SetMetadata(metadata);
		FloatValue f = new FloatValue();
		Assert.Throws<ArgumentOutOfRangeException>(() => f.CopyValueFrom(flag));
		Assert.Same(metadata, f.GetMetadata());
		UIntValue u = new UIntValue();
		Assert.Throws<ArgumentOutOfRangeException>(() => u.CopyValueFrom(new TestKind()));
		Assert.Null(u.GetMetadata());
	}

	sealed class TestKind : PropertyValue
	{
		public override int Kind { get { return 99; } }
		public override object GetBoxedValue() { return null; }
		public override void SetBoxedValue(object value) { }
	}

	[Fact]
	public void UIntSetBoxedValueWrapsNumbersAndConvertsTheRest()
	{
		UIntValue u = new UIntValue();
		u.SetBoxedValue(-1);
		Assert.Equal(uint.MaxValue, u.GetValue());
		u.SetBoxedValue(0x100000005L);
		Assert.Equal(5u, u.GetValue());
		u.SetBoxedValue("12");
		Assert.Equal(12u, u.GetValue());
		Assert.Throws<OverflowException>(() => u.SetBoxedValue(-1m));
	}

	[Fact]
	public void CloneCopiesValueAndMetadata()
	{
		object metadata = new object();
		FloatValue f = new FloatValue();
		f.SetValue(4.25f);
		f.SetMetadata(metadata);
		FloatValue clone = (FloatValue)f.Clone();
		Assert.NotSame(f, clone);
		Assert.Equal(4.25f, clone.GetValue());
		Assert.Same(metadata, clone.GetMetadata());
		UIntValue u = new UIntValue();
		u.SetValue(9);
		u.SetMetadata(metadata);
		UIntValue uclone = (UIntValue)u.Clone();
		Assert.Equal(9u, uclone.GetValue());
		Assert.Same(metadata, uclone.GetMetadata());
	}
}
