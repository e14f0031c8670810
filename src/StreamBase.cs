using System;

/// <summary>
/// The base of the program's streams. Unlike System.IO.Stream, Seek takes SeekOrigin's value as an
/// int.
/// </summary>
internal abstract class StreamBase : IDisposable
{
	public abstract bool CanRead { get; }

	public abstract bool CanSeek { get; }

	public abstract bool CanWrite { get; }

	public abstract long Length { get; }

	public abstract long Position { get; set; }

	public abstract void Flush();

	public abstract int Read(byte[] data, int offset, int count);

	public abstract int ReadByte();

	public abstract long Seek(long offset, int origin);

	public abstract void SetLength(long value);

	public abstract void Write(byte[] data, int offset, int count);

	public abstract void WriteByte(byte value);

	protected abstract void Dispose(bool disposing);

	public void Dispose()
	{
		Dispose(true);
	}
}
