/*
 * Implements a byte stream over one array, where origin, position, length and capacity are
 * absolute indices into buffer. Position, Length and WriteTo subtract origin, so callers see
 * offsets relative to the segment start, while GetPosition, GetBufferRange and Seek's return value
 * stay absolute. The size-taking constructors make a growable stream that EnsureCapacity and
 * SetCapacity reallocate. The array-taking constructors keep the caller's array itself and cannot
 * grow. Writes past length extend it, and any gap left by seeking beyond the end is zero-filled.
 */
using System;
using System.IO;

sealed internal class MemoryStreamBuffer : StreamBase, System.IDisposable {

	/// <summary>
	/// Becomes null if SetCapacity(0) is called on an expandable stream.
	/// </summary>
	private byte[] buffer;
	private int origin;
	private int position;
	private int length;
	private int capacity;
	private bool expandable;
	private bool writable;
	private bool isOpen;
	private bool disposed;

	/// <summary>
	/// Creates a new expandable memory stream.
	/// </summary>
	public MemoryStreamBuffer() : this (0) {}

	/// <summary>
	/// Creates a new expandable memory stream.
	/// </summary>
	public MemoryStreamBuffer(int size) : base()  {
		if (size < 0) {
			throw new System.ArgumentOutOfRangeException();
		}
		this.buffer = new byte[size];
		this.capacity = size;
		this.expandable = true;
		this.writable = true;
		this.origin = 0;
		this.isOpen = true;
	}

	/// <summary>
	/// Creates a new non-expandable memory stream.
	/// </summary>
	public MemoryStreamBuffer(byte[] data) : this (data, true) {}

	/// <summary>
	/// Creates a new non-expandable memory stream.
	/// </summary>
	public MemoryStreamBuffer(byte[] data, bool canWrite) : base()  {
		if (data == null) {
			throw new System.ArgumentNullException();
		}
		this.buffer = data;
		// The whole array counts as content, so reads start at index 0 and see every existing
		// byte.
		this.length = this.capacity = data.Length;
		this.writable = canWrite;
		this.origin = 0;
		this.isOpen = true;
	}

	/// <summary>
	/// Creates a new non-expandable memory stream based on an segment.
	/// </summary>
	public MemoryStreamBuffer(byte[] data, int index, int count) : this (data, index, count, true) {}

	/// <summary>
	/// Creates a new non-expandable memory stream based on an segment.
	/// </summary>
	public MemoryStreamBuffer(byte[] data, int index, int count, bool canWrite) : base()  {
		if (data == null) {
			throw new System.ArgumentNullException();
		}
		if (index < 0) {
			throw new System.ArgumentOutOfRangeException();
		}
		if (count < 0) {
			throw new System.ArgumentOutOfRangeException();
		}
		if (data.Length - index < count) {
			throw new System.ArgumentException();
		}
		this.buffer         = data;
		// Example: index 4, count 10 gives origin = position = 4 and length = capacity = 14, so
		// Length reports 10.
		this.origin  = this.position   = index;
		this.length = this.capacity = index + count;
		this.writable    = canWrite;
		this.expandable = false;
		this.isOpen      = true;
	}

	public override bool CanRead {
		get {
			return isOpen;
		}
	}

	public override bool CanSeek {
		get {
			return isOpen;
		}
	}

	public override bool CanWrite {
		get {
			return writable;
		}
	}

	/// <summary>
	/// Only clears flags; the buffer is kept, so ToArray and GetBuffer still work afterwards.
	/// </summary>
	protected override void Dispose(bool disposing) {
		if (!disposed) {
			if (disposing) {
				isOpen    = false;
				writable   = false;
				expandable = false;
			}

			disposed = true;
		}
	}

	/// <summary>
	/// Returns true only when it reallocated. The new array is zeroed past the copied bytes, so
	/// callers skip their own clearing then. Growth is at least 256 and at least double: capacity
	/// 300 and required 301 gives 600; capacity 0 and required 10 gives 256.
	/// </summary>
	private bool EnsureCapacity(int required) {
		if (required < 0) {
			throw new System.IO.IOException();
		}
		if (required > capacity) {
			int newCapacity = required;
			if (newCapacity < 256) {
				newCapacity = 256;
			}
			if (newCapacity < capacity * 2) {
				newCapacity = capacity * 2;
			}
			this.SetCapacity(newCapacity);
			return true;
		}

		return false;
	}

	public override void Flush() {}

	/// <summary>
	/// Returns the whole backing array, including bytes before origin and after length.
	/// </summary>
	internal byte[] GetBuffer() {
		return this.buffer;
	}

	/// <summary>
	/// end is the absolute length index, not a count; the content is buffer[start..end).
	/// </summary>
	internal void GetBufferRange(out int start, out int end) {
		if (!isOpen) {
			throw new System.Exception();
		}
		start   = this.origin;
		end = this.length;
	}

	internal int GetPosition() {
		if (!isOpen) {
			throw new System.Exception();
		}
		return this.position;
	}

	/// <summary>
	/// Clamps to the bytes left: with length 10, position 8 and count 5 it skips 2. With position
	/// past length it skips 0.
	/// </summary>
	public 			int SkipBytes(int count) {
		if (!isOpen) {
			throw new System.Exception();
		}
		int skipped = this.length - this.position;
		if (skipped > count) {
			skipped = count;
		}
		if (skipped < 0) {
			skipped = 0;
		}
		this.position += skipped;
		return skipped;
	}

	/// <summary>
	/// Measured from origin, not from position, so it is the segment's total capacity.
	/// </summary>
	public 			int GetRemainingCapacity() {
		if (!isOpen) {
			throw new System.Exception();
		}
		return this.capacity - this.origin;
	}

	/// <summary>
	/// An equal value is a no-op even on a fixed stream. The copy covers absolute indices
	/// 0..length, so bytes before origin are kept.
	/// </summary>
	public void SetCapacity(int value) {
		if (!isOpen) {
			throw new System.Exception();
		}
		if (value != this.capacity) {
			if (!expandable) {
				throw new System.Exception();
			}
			if (value < this.length) {
				throw new System.ArgumentOutOfRangeException();
			}
			if (value > 0) {
				byte[] newBuffer = new byte[value];
				if (this.length > 0) {
					System.Buffer.BlockCopy(this.buffer, 0, newBuffer, 0, this.length);
				}
				this.buffer = newBuffer;
			}
			else {
				this.buffer = null;
			}
			this.capacity = value;
		}
	}

	public override long Length {
		get {
			if (!isOpen) {
				throw new System.Exception();
			}
			return this.length - this.origin;
		}
	}

	public override long Position {
		get {
			if (!isOpen) {
				throw new System.Exception();
			}
			return this.position - this.origin;
		}
		// No upper bound is checked, so the position may go past the end; a later write zero-fills
		// the gap.
		set {
			if (!isOpen) {
				throw new System.Exception();
			}
			if (value < 0) {
				throw new System.ArgumentOutOfRangeException();
			}
			if (value > int.MaxValue) {
				throw new System.ArgumentOutOfRangeException();
			}
			this.position = this.origin + (int)value;
		}
	}

	public 			override int Read(byte[] data, int offset, int count) {
		if (!isOpen) {
			throw new System.Exception();
		}
		if (data == null) {
			throw new System.ArgumentNullException();
		}
		if (offset < 0) {
			throw new System.ArgumentOutOfRangeException();
		}
		if (count < 0) {
			throw new System.ArgumentOutOfRangeException();
		}
		if (data.Length - offset < count) {
			throw new System.ArgumentException();
		}
		// A position at or past length leaves nothing available, and 0 is returned without moving.
		int available = this.length - this.position;
		if (available > count) {
			available = count;
		}
		if (available <= 0) {
			return 0;
		}
		if (available <= 8) {
			int i = available;
			while (--i >= 0) {
				data[offset + i] = this.buffer[this.position + i];
			}
		}
		else {
			System.Buffer.BlockCopy(this.buffer, this.position, data, offset, available);
		}
		this.position += available;
		return available;
	}

	public 			override int ReadByte() {
		if (!isOpen) {
			throw new System.Exception();
		}
		if (this.position >= this.length) {
			return -1;
		}
		return this.buffer[this.position++];
	}

	/// <summary>
	/// The result is the absolute position, not the origin-relative one that Position reports.
	/// </summary>
	public override long Seek(long offset, int seekOrigin) {
		if (!isOpen) {
			throw new System.Exception();
		}
		if (offset > int.MaxValue) {
			throw new System.ArgumentOutOfRangeException();
		}
		switch (seekOrigin) {
			case (int)SeekOrigin.Begin:
			{
				if (offset < 0) {
					throw new System.IO.IOException();
				}
				this.position = this.origin + (int)offset;
				break;
			}

			case (int)SeekOrigin.Current:
			{
				// Example: origin 4, position 6 and offset -3 would land at 3, before origin, so
				// it throws.
				if (offset + position < origin) {
					throw new System.IO.IOException();
				}
				this.position += (int)offset;
				break;
			}

			case (int)SeekOrigin.End:
			{
				if (this.length + offset < this.origin) {
					throw new System.IO.IOException();
				}
				this.position = this.length + (int)offset;
				break;
			}
			default:
			{
				throw new System.ArgumentException();
			}
		}
		return this.position;
	}

	public override void SetLength(long value) {
		if (!writable) {
			throw new System.Exception();
		}
		if (value > int.MaxValue) {
			throw new System.ArgumentOutOfRangeException();
		}
		if (value < 0 || value > int.MaxValue - this.origin) {
			throw new System.ArgumentOutOfRangeException();
		}
		int newLength = this.origin + (int)value;
		// When no reallocation happened and the length grows, bytes between the old and new length
		// may hold data from before an earlier shrink. Example: SetLength(4) then SetLength(10)
		// zeroes indices 4..9.
		if (!this.EnsureCapacity(newLength)) {
			if (newLength > this.length) {
				System.Array.Clear(this.buffer, this.length, newLength - this.length);
			}
		}
		this.length = newLength;
		// Keeps the position from pointing past a shortened end.
		if (this.position > newLength) {
			this.position = newLength;
		}
	}

	/// <summary>
	/// Copies only the segment from origin to length, and does not check whether the stream is
	/// open.
	/// </summary>
	public byte[] ToArray() {
		byte[] result = new byte[this.length - this.origin];
		System.Buffer.BlockCopy(this.buffer, this.origin, result, 0, this.length - this.origin);
		return result;
	}

	public 			override void Write(byte[] data, int offset, int count) {
		if (!isOpen) {
			throw new System.Exception();
		}
		if (!writable) {
			throw new System.Exception();
		}
		if (data == null) {
			throw new System.ArgumentNullException();
		}
		if (offset < 0) {
			throw new System.ArgumentOutOfRangeException();
		}
		if (count < 0) {
			throw new System.ArgumentOutOfRangeException();
		}
		if (data.Length - offset < count) {
			throw new System.ArgumentException();
		}
		int end = this.position + count;
		// position + count overflowing int shows up as a negative end.
		if (end < 0) {
			throw new System.IO.IOException();
		}
		if (end > this.length) {
			// After a seek past length, the bytes between the old length and the write are stale;
			// they are zeroed unless a fresh array was allocated.
			bool clearGap = this.position > this.length;
			if (end > this.capacity) {
				if (this.EnsureCapacity(end)) {
					clearGap = false;
				}
			}
			if (clearGap) {
				System.Array.Clear(this.buffer, this.length, end - this.length);
			}
			this.length = end;
		}
		if (count <= 8) {
			int i = count;
			while (--i >= 0) {
				this.buffer[this.position + i] = data[offset + i];
			}
		}
		else {
			System.Buffer.BlockCopy(data, offset, this.buffer, this.position, count);
		}
		this.position = end;
	}

	public 			override void WriteByte(byte value) {
		if (!isOpen) {
			throw new System.Exception();
		}
		if (!writable) {
			throw new System.Exception();
		}
		if (this.position >= this.length) {
			int newLength = this.position + 1;
			// Only the gap up to the current position needs zeroing, since the new byte fills
			// position itself.
			bool clearGap = this.position > this.length;
			if (newLength >= this.capacity) {
				if (this.EnsureCapacity(newLength)) {
					clearGap = false;
				}
			}
			if (clearGap) {
				System.Array.Clear(this.buffer, this.length, this.position - this.length);
			}
			this.length = newLength;
		}
		this.buffer[this.position++] = value;
	}

	public void WriteTo(System.IO.Stream stream) {
		if (!isOpen) {
			throw new System.Exception();
		}
		if (stream == null) {
			throw new System.ArgumentNullException();
		}
		// Writes the segment from origin; the position is neither used nor changed.
		stream.Write(this.buffer, this.origin, this.length - this.origin);
	}

	internal int ReadInt32() {
		if (!isOpen) {
			throw new System.Exception();
		}

		// The position moves by 4 before the check. On a short read it is left at length and an
		// exception is thrown.
		int end = this.position = (this.position + 4);
		if (end > this.length) {
			this.position = this.length;
			throw new System.Exception();
		}

		// The four bytes b0..b3 are combined with b1 highest, then b0, b3, and b2 lowest: bytes 01
		// 02 03 04 give 0x02010403.
		return this.buffer[end - 2] | this.buffer[end - 4] << 16 | this.buffer[end - 3] << 24 | this.buffer[end - 1] << 8;
	}
}
