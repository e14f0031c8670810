using System;
using Xunit;

public class MemoryStreamBufferTests
{
	[Fact]
	public void WritesSeeksAndReadsBack()
	{
		MemoryStreamBuffer stream = new MemoryStreamBuffer();
		stream.Write(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 }, 0, 10);
		stream.WriteByte(11);
		Assert.Equal(11L, stream.Length);
		Assert.Equal(3L, stream.Seek(-8, (int)System.IO.SeekOrigin.End));
		byte[] read = new byte[4];
		Assert.Equal(4, stream.Read(read, 0, 4));
		Assert.Equal(new byte[] { 4, 5, 6, 7 }, read);
		Assert.Equal(8, stream.ReadByte());
		stream.Position = 11;
		Assert.Equal(-1, stream.ReadByte());
		Assert.Throws<System.IO.IOException>(() => stream.Seek(-1, (int)System.IO.SeekOrigin.Begin));
	}

	[Fact]
	public void GrowsToAtLeastTwiceItsCapacity()
	{
		MemoryStreamBuffer stream = new MemoryStreamBuffer(300);
		stream.Write(new byte[301], 0, 301);
		Assert.Equal(600, stream.GetBuffer().Length);
	}

	[Fact]
	public void ShrinkingPullsPositionBackAndWritesPastTheEndZeroFillTheGap()
	{
		byte[] data = { 9, 9, 9, 9, 9, 9, 9, 9, 9, 9, 9, 9 };
		MemoryStreamBuffer stream = new MemoryStreamBuffer(data);
		stream.Position = 8;
		stream.SetLength(2);
		Assert.Equal(2L, stream.Position);
		stream.Position = 4;
		stream.WriteByte(7);
		Assert.Equal(new byte[] { 9, 9, 0, 0, 7 }, stream.ToArray());
		stream.Position = 7;
		stream.Write(new byte[] { 5 }, 0, 1);
		Assert.Equal(new byte[] { 9, 9, 0, 0, 7, 0, 0, 5 }, stream.ToArray());
	}

	[Fact]
	public void SegmentReportsPositionAndLengthFromItsOrigin()
	{
		byte[] data = new byte[20];
		data[10] = 42;
		MemoryStreamBuffer stream = new MemoryStreamBuffer(data, 10, 5);
		Assert.Equal(0L, stream.Position);
		Assert.Equal(5L, stream.Length);
		Assert.Equal(42, stream.ReadByte());
		Assert.Equal(12L, stream.Seek(2, (int)System.IO.SeekOrigin.Begin));
		Assert.Equal(2L, stream.Position);
	}

	[Fact]
	public void ClosedStreamThrows()
	{
		MemoryStreamBuffer stream = new MemoryStreamBuffer(new byte[4]);
		stream.Dispose();
		Assert.False(stream.CanRead);
		Assert.ThrowsAny<Exception>(() => stream.ReadByte());
		Assert.ThrowsAny<Exception>(() => stream.Position);
		Assert.ThrowsAny<Exception>(() => stream.Write(new byte[1], 0, 1));
	}

	[Fact]
	public void NonExpandableStreamRefusesANewCapacity()
	{
		MemoryStreamBuffer stream = new MemoryStreamBuffer(new byte[4]);
		stream.SetCapacity(4);
		Assert.ThrowsAny<Exception>(() => stream.SetCapacity(8));
		stream.Position = 4;
		Assert.ThrowsAny<Exception>(() => stream.WriteByte(1));
	}
}
