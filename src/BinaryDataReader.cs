/*
 * Reads primitive values, strings and characters from a StreamBase, decoding text as UTF-8 through
 * one stateful Decoder. Fixed-size numbers are pulled into scratch1 by DirectRead and put back
 * together using a byte order chosen per type. Only the 16-bit reads use plain little-endian
 * order. Float and double bytes are rearranged in bigScratch and read back through a reused
 * MemoryStream and BinaryReader. Strings carry a 7-bit encoded byte length, and a
 * MemoryStreamBuffer source gets its own path in ReadInt32 and ReadCharsInternal. After Close the
 * stream field is null, so reads guarded by StreamCheck throw.
 */
using System;
using System.Text;
using System.IO;

internal sealed class BinaryDataReader : IDisposable {
	private StreamBase stream;
	/// <summary>
	/// Receives fixed-size reads from DirectRead; it is at least 16 bytes long so the 16-byte
	/// decimal read fits.
	/// </summary>
	private byte[] scratch1;
	/// <summary>
	/// A 128-byte chunk buffer, allocated on first use and shared by the string, char-array and
	/// single-char reads.
	/// </summary>
	private byte[] scratch2;
	/// <summary>
	/// Sized to the most chars that 128 bytes can decode to, so any chunk ReadString decodes fits.
	/// </summary>
	private char[] scratchchars1;
	private char[] scratchchars2;
	/// <summary>
	/// Keeps a partial multi-byte sequence between GetChars calls, so a character split across two
	/// chunks still decodes.
	/// </summary>
	private Decoder decoder;
	private int maxCharsPerBuffer;
	/// <summary>
	/// True only for a UTF-16 encoding. The public constructor passes UTF8Encoding, so it is false
	/// there.
	/// </summary>
	private bool isUnicode;
	private bool isMemoryStreamBuffer;
	/// <summary>
	/// A 16-byte staging array for the reordered float, double and decimal bytes, created by
	/// GetBigScratchArray.
	/// </summary>
	private byte[] bigScratch;
	/// <summary>
	/// Created once by GetBinaryReader and then reused for every float and double conversion.
	/// </summary>
	private MemoryStream mstream;
	private BinaryReader reader;

	public BinaryDataReader (StreamBase stream) : this (stream, new UTF8Encoding ()) {}

	private BinaryDataReader (StreamBase stream, Encoding encoding) {
		if (stream == null) {
			throw new ArgumentNullException ();
		}
		if (encoding == null) {
			throw new ArgumentNullException ();
		}
		if (!stream.CanRead) {
			throw new ArgumentException ();
		}

		this.stream = stream;
		this.decoder = encoding.GetDecoder ();
		// Bounds the chars that one 128-byte chunk can produce, which matches the chunk size
		// ReadString uses.
		this.maxCharsPerBuffer = encoding.GetMaxCharCount (128);
		int min_bytes = encoding.GetMaxByteCount (1);
		// scratch1 must hold the largest DirectRead, which is 16 bytes for ReadDecimal, hence this
		// floor.
		if (min_bytes < 16) min_bytes = 16;
		this.scratch1 = new byte[min_bytes];
		this.scratchchars1 = null;
		this.scratch2 = null;
		
		this.isUnicode = encoding is UnicodeEncoding;
		// Fixed here; ReadInt32 and ReadCharsInternal branch on it to use the MemoryStreamBuffer
		// members directly.
		this.isMemoryStreamBuffer = this.stream is MemoryStreamBuffer;
	}

	public StreamBase GetSource ()
	{
		return stream;
	}

	public void Close() {
		Dispose(true);
	}

	/// <summary>
	/// The field is cleared before the stream is disposed, so a second Close finds null and
	/// disposes nothing.
	/// </summary>
	private void Dispose(bool disposing) {
		if (disposing) {
			StreamBase copyOfStream = stream;
			stream = null;
			if (copyOfStream != null) {
				copyOfStream.Dispose ();
			}
		}
		stream = null;
		scratch1 = null;
		decoder = null;
		scratch2 = null;
		scratchchars1 = null;
		scratchchars2 = null;
	}

	void IDisposable.Dispose() {
		Dispose(true);
	}

	/// <summary>
	/// Reads one char and then restores Position. A stream that cannot seek gives -1 without
	/// reading anything.
	/// </summary>
	public int PeekChar() {
		StreamCheck();
		if (!this.stream.CanSeek) {
			return -1;
		}
		long position = this.stream.Position;
		int result = this.ReadCharCode();
		this.stream.Position = position;
		return result;
	}

	public int ReadCharCode() {
		StreamCheck();
		return InternalReadOneChar();
	}

	public bool ReadBoolean() {
		DirectRead(1);
		return this.scratch1[0] != 0;
	}

	/// <summary>
	/// Unlike ReadCharCode, which returns -1, this throws at end of stream.
	/// </summary>
	public byte ReadByte() {
		StreamCheck();
		int value = this.stream.ReadByte();
		if (value == -1)
		{
			throw new Exception();
		}
		return (byte)value;
	}

	public sbyte ReadSByte() {
		DirectRead(1);
		return (sbyte)this.scratch1[0];
	}


	public char ReadChar()
	{
		int value = ReadCharCode();
		if (value == -1)
		{
			throw new Exception();
		}
		return (char)value;
	}


	/// <summary>
	/// Reads a 7-bit encoded byte length, then that many bytes in chunks of at most 128. Example: a
	/// length of 300 reads 128, 128 and 44 bytes and appends three pieces to a StringBuilder. A
	/// string that arrives in a single read is returned straight from scratchchars1, with no
	/// builder.
	/// </summary>
	public string ReadString() {
		StringBuilder stringBuilder = null;
		StreamCheck();
		int stringLength = this.Read7BitEncodedInt();
		// A length whose fifth byte sets bit 31 decodes as negative.
		if (stringLength < 0)
		{
			throw new IOException();
		}
		if (stringLength == 0)
		{
			return string.Empty;
		}
		if (scratch2 == null)
		{
			scratch2 = new byte[128];
		}
		if (scratchchars1 == null)
		{
			scratchchars1 = new char[maxCharsPerBuffer];
		}
		int currentPos = 0;
		do
		{
			int readLength = stringLength - currentPos;
			if (readLength > 128)
			{
				readLength = 128;
			}
			int bytesRead = this.stream.Read(scratch2, 0, readLength);
			// A zero-byte read before the declared length is reached means the stream ended early.
			if (bytesRead == 0)
			{
				throw new Exception();
			}
			int chars = this.decoder.GetChars(scratch2, 0, bytesRead, this.scratchchars1, 0);
			if (currentPos == 0 && bytesRead == stringLength)
			{
				return new string(scratchchars1, 0, chars);
			}
			if (stringBuilder == null)
			{
				stringBuilder = new StringBuilder(stringLength);
			}
			stringBuilder.Append(scratchchars1, 0, chars);
			currentPos += bytesRead;
		} while (currentPos < stringLength);
		return stringBuilder.ToString();
	}

	public int ReadChars(char[] data, int startpos, int len) {
		if (data == null) {
			throw new ArgumentNullException (StringLookup.GetString (679698603), StringLookup.GetString (679698640));
		}
		if (startpos < 0) {
			throw new ArgumentOutOfRangeException ();
		}
		if (len < 0) {
			throw new ArgumentOutOfRangeException ();
		}
		if (data.Length - startpos < len) {
			throw new ArgumentException ();
		}
		this.StreamCheck ();
		return this.ReadCharsInternal (data, startpos, len);
	}

	/// <summary>
	/// Each pass asks for as many bytes as chars remain (twice that for UTF-16), capped at 128.
	/// When no bytes come back, it returns the count read so far. Example: a len of 300 over ASCII
	/// text takes passes of 128, 128 and 44 bytes.
	/// </summary>
	private int ReadCharsInternal(char[] data, int startpos, int len) {
		int charsRead = 0;
		int numBytes = 0;
		int charsRemaining = len;
		if (scratch2 == null)
		{
			scratch2 = new byte[128];
		}

		while (charsRemaining > 0) {
			numBytes = charsRemaining;
			if (this.isUnicode) {
				numBytes <<= 1;
			}
			if (numBytes > 128) {
				numBytes = 128;
			}
			// Decodes straight out of the buffer's array, starting at the position read before
			// SkipBytes. The byte count is whatever SkipBytes returns.
			if (this.isMemoryStreamBuffer) {
				MemoryStreamBuffer buffer = (MemoryStreamBuffer)this.stream;
				int position = buffer.GetPosition ();
				numBytes = buffer.SkipBytes (numBytes);
				if (numBytes == 0) {
					return len - charsRemaining;
				}
				charsRead = this.decoder.GetChars (buffer.GetBuffer (), position, numBytes, data, startpos);
			} else {
				numBytes = this.stream.Read (scratch2, 0, numBytes);
				if (numBytes == 0) {
					return len - charsRemaining;
				}
				charsRead = this.decoder.GetChars (scratch2, 0, numBytes, data, startpos);
			}
			// Multi-byte characters yield fewer chars than bytes, so progress counts the chars the
			// decoder actually emitted.
			charsRemaining -= charsRead;
			startpos += charsRead;
		}
		return len;
	}

	/// <summary>
	/// Feeds the decoder one byte per pass (two for UTF-16) until it emits a char. A three-byte
	/// UTF-8 sequence therefore takes three passes, with the decoder holding the first two bytes.
	/// Returns -1 when no byte is available at the start of a pass.
	/// </summary>
	private int InternalReadOneChar() {
		int charCount = 0;
		long position = 0L;
		if (this.stream.CanSeek) {
			position = this.stream.Position;
		}
		if (scratch2 == null)
		{
			scratch2 = new byte[128];
		}
		if (scratchchars2 == null)
		{
			scratchchars2 = new char[1];
		}

		while (charCount == 0) {
			int byteCount = this.isUnicode ? 2 : 1;
			int value = this.stream.ReadByte();
			scratch2[0] = (byte)value;
			if (value == -1) {
				byteCount = 0;
			}

			if (byteCount == 2) {
				value = this.stream.ReadByte ();
				scratch2[1] = (byte)value;
				if (value == -1) {
					// An odd trailing byte is still passed to the decoder as a one-byte read.
					byteCount = 1;
				}
			}

			if (byteCount == 0)
			{
				return -1;
			}

			try
			{
				charCount = decoder.GetChars (scratch2, 0, byteCount, this.scratchchars2, 0);
			}
			catch
			{
				if (this.stream.CanSeek)
				{
					// On a decode failure, a seekable stream is rewound to where this char began
					// before the exception is rethrown.
					this.stream.Seek (position - this.stream.Position, (int)SeekOrigin.Current);
				}
				throw;
			}
		}
		return scratchchars2[0];
	}

	/// <summary>
	/// Returns a shorter array when the stream ends first. BlockCopy counts bytes, so it copies 2
	/// bytes per char.
	/// </summary>
	public char[] ReadCharsCount(int count) {
		this.StreamCheck ();
		if (count < 0) {
			throw new ArgumentOutOfRangeException ();
		}
		char[] array = new char[count];
		int charsRead = this.ReadCharsInternal (array, 0, count);
		if (charsRead != count)
		{
			char[] trimmed = new char[charsRead];
			Buffer.BlockCopy (array, 0, trimmed, 0, 2 * charsRead);
			array = trimmed;
		}
		return array;
	}

	/// <summary>
	/// Passes straight through to the stream once bounds are checked, so it may return fewer than
	/// len bytes.
	/// </summary>
	public int Read(byte[] data, int startpos, int len) {
		if (data == null) {
			throw new ArgumentNullException ();
		}
		if (startpos < 0) {
			throw new ArgumentOutOfRangeException ();
		}
		if (len < 0) {
			throw new ArgumentOutOfRangeException ();
		}
		if (data.Length - startpos < len) {
			throw new ArgumentException ();
		}
		this.StreamCheck ();
		
		return this.stream.Read (data, startpos, len);
	}


	private void StreamCheck() {
		if (this.stream == null) {
			throw new Exception ();
		}
	}

	/// <summary>
	/// Loops until count bytes have arrived or a read returns 0, then trims the array. End of
	/// stream gives a short or empty array, not an exception.
	/// </summary>
	public byte[] ReadBytes(int count) {
		if (count < 0) {
			throw new ArgumentOutOfRangeException ();
		}
		this.StreamCheck ();
		byte[] array = new byte[count];
		int totalRead = 0;
		int remaining = count;
		do
		{
			int bytesRead = this.stream.Read(array, totalRead, remaining);
			if (bytesRead == 0)
			{
				break;
			}
			totalRead += bytesRead;
			remaining -= bytesRead;
		} while (remaining > 0);
		if (totalRead != array.Length)
		{
			byte[] trimmed = new byte[totalRead];
			Buffer.BlockCopy(array, 0, trimmed, 0, totalRead);
			array = trimmed;
		}
		return array;
	}

	/// <summary>
	/// Fills scratch1 from index 0 with exactly numBytes bytes or throws; numBytes must not exceed
	/// the length of scratch1. A one-byte read goes through ReadByte instead.
	/// </summary>
	private void DirectRead(int numBytes)
	{
		this.StreamCheck();
		int totalRead = 0;
		int bytesRead;
		if (numBytes == 1)
		{
			bytesRead = this.stream.ReadByte();
			if (bytesRead == -1)
			{
				throw new Exception();
			}
			this.scratch1[0] = (byte)bytesRead;
			return;
		}
		do
		{
			bytesRead = this.stream.Read(this.scratch1, totalRead, numBytes - totalRead);
			if (bytesRead == 0)
			{
				throw new Exception();
			}
			totalRead += bytesRead;
		} while (totalRead < numBytes);
	}

	/// <summary>
	/// While a byte's top bit is set, its low 7 bits go into the next higher 7-bit group. Example:
	/// 0x96 0x01 gives 0x16 plus 1 shifted left by 7, which is 150. A fifth byte that still has its
	/// top bit set brings shift to 35, and FormatException is thrown.
	/// </summary>
	internal int Read7BitEncodedInt()
	{
		int result = 0;
		int shift = 0;
		while (shift != 35)
		{
			byte b = ReadByte();
			result |= (int)(b & 127) << shift;
			shift += 7;
			if ((b & 128) == 0)
			{
				return result;
			}
		}
		throw new FormatException();
	}

	public int ReadInt32()
	{
		// This path skips StreamCheck and DirectRead and uses the buffer's own ReadInt32.
		if (this.isMemoryStreamBuffer)
		{
			return ((MemoryStreamBuffer)this.stream).ReadInt32();
		}
		this.DirectRead(4);
		// Bytes from lowest to highest are 2, 3, 0, 1, so the bytes 01 02 03 04 give 0x02010403.
		return this.scratch1[2] | this.scratch1[3] << 8 | this.scratch1[0] << 16 | this.scratch1[1] << 24;
	}

	public uint ReadUInt32()
	{
		this.DirectRead(4);
		// Bytes from lowest to highest are 2, 0, 1, 3, so the bytes 01 02 03 04 give 0x04020103.
		return (uint)this.scratch1[2] | (uint)this.scratch1[0] << 8 | (uint)this.scratch1[1] << 16 | (uint)this.scratch1[3] << 24;
	}

	public long ReadInt64()
	{
		this.DirectRead(8);
		byte[] array = this.scratch1;
		// The low word comes from bytes 7, 0, 4, 1 and the high word from bytes 3, 6, 5, 2, lowest
		// byte first. The low word is widened through uint so its sign bit does not spill into the
		// high word.
		return (long)(uint)(array[1] << 24 | array[7] | array[4] << 16 | array[0] << 8) | (long)(array[6] << 8 | array[3] | array[5] << 16 | array[2] << 24) << 32;
	}

	public ulong ReadUInt64()
	{
		this.DirectRead(8);
		byte[] array = this.scratch1;
		// The low word comes from bytes 6, 0, 7, 5 and the high word from bytes 3, 4, 1, 2, lowest
		// byte first.
		return (uint)(array[7] << 16 | array[6] | array[0] << 8 | array[5] << 24) | (ulong)(uint)(array[3] | array[4] << 8 | array[2] << 24 | array[1] << 16) << 32;
	}

	public short ReadInt16()
	{
		this.DirectRead(2);
		byte[] array = this.scratch1;
		return (short)(array[1] << 8 | array[0]);
	}

	public ushort ReadUInt16()
	{
		this.DirectRead(2);
		byte[] array = this.scratch1;
		return (ushort)(array[0] | array[1] << 8);
	}

	private byte[] GetBigScratchArray ()
	{
		byte[] array = this.bigScratch;
		if (array == null)
		{
			this.bigScratch = (array = new byte[16]);
		}
		return array;
	}

	/// <summary>
	/// Puts the read bytes in the order 2, 3, 0, 1, then BinaryReader.ReadSingle reads them as
	/// little-endian.
	/// </summary>
	public float ReadSingle2()
	{
		this.DirectRead (4);
		byte[] buffer = this.scratch1;
		byte[] bigScratchArray = this.GetBigScratchArray ();
		bigScratchArray[0] = buffer[2];
		bigScratchArray[1] = buffer[3];
		bigScratchArray[2] = buffer[0];
		bigScratchArray[3] = buffer[1];
		return GetBinaryReader (bigScratchArray).ReadSingle ();
	}

	/// <summary>
	/// Places the read bytes 3, 5, 4, 6, 0, 7, 1, 2 at positions 0 to 7. Bytes 8 to 15 are written
	/// to the stream but are not read.
	/// </summary>
	public double ReadDouble2()
	{
		this.DirectRead(8);
		byte[] buffer = this.scratch1;
		byte[] bigScratchArray = this.GetBigScratchArray();
		bigScratchArray[4] = buffer[0];
		bigScratchArray[0] = buffer[3];
		bigScratchArray[1] = buffer[5];
		bigScratchArray[2] = buffer[4];
		bigScratchArray[3] = buffer[6];
		bigScratchArray[5] = buffer[7];
		bigScratchArray[6] = buffer[1];
		bigScratchArray[7] = buffer[2];
		return this.GetBinaryReader(bigScratchArray).ReadDouble();
	}

	/// <summary>
	/// Scatters the bytes so DecimalFromBytes finds lo, mid, hi and flags as little-endian ints.
	/// For example, the lowest byte of lo is read byte 0, and the highest byte of flags is read
	/// byte 15.
	/// </summary>
	public decimal ReadDecimal()
	{
		this.DirectRead(16);
		byte[] buffer = this.scratch1;
		byte[] bigScratchArray = this.GetBigScratchArray();
		bigScratchArray[14] = buffer[2];
		bigScratchArray[10] = buffer[9];
		bigScratchArray[0] = buffer[0];
		bigScratchArray[4] = buffer[7];
		bigScratchArray[12] = buffer[14];
		bigScratchArray[15] = buffer[15];
		bigScratchArray[3] = buffer[4];
		bigScratchArray[7] = buffer[12];
		bigScratchArray[6] = buffer[11];
		bigScratchArray[2] = buffer[6];
		bigScratchArray[13] = buffer[3];
		bigScratchArray[5] = buffer[1];
		bigScratchArray[11] = buffer[8];
		bigScratchArray[1] = buffer[13];
		bigScratchArray[9] = buffer[10];
		bigScratchArray[8] = buffer[5];
		return BinaryDataReader.DecimalFromBytes(bigScratchArray);
	}

	internal static decimal DecimalFromBytes(byte[] buffer)
	{
		int lo = buffer[0] | buffer[1] << 8 | buffer[2] << 16 | buffer[3] << 24;
		int mid = buffer[4] | buffer[5] << 8 | buffer[6] << 16 | buffer[7] << 24;
		int hi = buffer[8] | buffer[9] << 8 | buffer[10] << 16 | buffer[11] << 24;
		int flags = buffer[12] | buffer[13] << 8 | buffer[14] << 16 | buffer[15] << 24;
		return BinaryDataReader.ReadDecimal(lo, mid, hi, flags);
	}

	/// <summary>
	/// Bit 31 gives the sign and bits 16 to 23 give the scale. The decimal constructor throws
	/// ArgumentOutOfRangeException for a scale above 28.
	/// </summary>
	private static decimal ReadDecimal(int lo, int mid, int hi, int flagsPart)
	{
		bool negative = (flagsPart & int.MinValue) != 0;
		byte scale = (byte)(flagsPart >> 16);
		return new decimal(lo, mid, hi, negative, scale);
	}

	/// <summary>
	/// Rewinds to 0 before writing so the stream holds only the 16 bytes of bigScratch. It rewinds
	/// again so the returned reader starts at the first byte.
	/// </summary>
	private BinaryReader GetBinaryReader (byte[] data)
	{
		MemoryStream memoryStream = this.mstream;
		BinaryReader binaryReader = this.reader;
		if (memoryStream == null)
		{
			this.mstream = (memoryStream = new MemoryStream (8));
			this.reader = (binaryReader = new BinaryReader (memoryStream));
		}
		else
		{
			binaryReader.BaseStream.Position = 0L;
		}
		memoryStream.Write (data, 0, data.Length);
		memoryStream.Position = 0L;
		return binaryReader;
	}
}
