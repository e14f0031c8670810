using Xunit;

public class SmallRuleTests
{
	[Fact]
	public void StringHasherIsFnv1a()
	{
		Assert.Equal(0u, StringHasher.ComputeFnv1aHash(null));
		Assert.Equal(2166136261u, StringHasher.ComputeFnv1aHash(""));
		Assert.Equal(0xbf9cf968u, StringHasher.ComputeFnv1aHash("foobar"));
	}

	[Fact]
	public void KeepHighByteClearsTheLow24Bits()
	{
		Assert.Equal(0x12000000, BitMasks.KeepHighByte(0x12345678));
		Assert.Equal(unchecked((int)0xff000000), BitMasks.KeepHighByte(-1));
	}

	[Fact]
	public void NodeRecordFlagBits()
	{
		NodeRecord node = new NodeRecord();
		node.SetFlags(1);
		Assert.True(node.HasFlag1());
		Assert.False(node.IsHidden());
		node.SetFlags(2);
		Assert.False(node.HasFlag1());
		Assert.True(node.IsHidden());
	}

	[Fact]
	public void ThisAssemblyIsNotPartiallyTrusted()
	{
		Assert.False(PartialTrustChecker.IsPartialTrust());
	}
}
