// Stand-in for the TCP test server of TestNetwork: the packet framing of src/Packet.cs and PacketStream.cs.
using System;
using System.IO;
using System.Text;

namespace TcpServerStandIn
{
	/// <summary>
	/// One packet as src/Packet.cs lays it out. Header, 6 bytes: body length (Int16, the packet
	/// size less the header), protocol id (Int16), 2 unused bytes (zero). Then the body: values in
	/// the order they were pushed, little-endian as BitConverter writes them on the devices: byte
	/// 1, short 2, int 4, float 4, long 8 bytes; a string is its byte count as an Int16 followed by
	/// its bytes in UTF-8 (Encoding.Default of the client). A packet is at most 4096 bytes.
	/// </summary>
	public sealed class PacketFrame
	{
		public const int PacketSize = 4096;
		public const int HeaderSize = 6;

		public readonly short Protocol;
		private readonly byte[] body;
		private int readIndex;

		public PacketFrame(short protocol)
		{
			Protocol = protocol;
			body = new byte[PacketSize - HeaderSize];
			readIndex = 0;
			Length = 0;
		}

		private PacketFrame(short protocol, byte[] payload)
		{
			Protocol = protocol;
			body = payload;
			Length = payload.Length;
			readIndex = 0;
		}

		/// <summary>Bytes in the body.</summary>
		public int Length { get; private set; }

		// --- reading (request packets) ---

		/// <summary>True once a read ran past the end of the body.</summary>
		public bool Truncated { get; private set; }

		public byte ReadByte()
		{
			if (!Has(1))
				return 0;
			return body[readIndex++];
		}

		public short ReadInt16()
		{
			if (!Has(2))
				return 0;
			short v = (short)(body[readIndex] | (body[readIndex + 1] << 8));
			readIndex += 2;
			return v;
		}

		public int ReadInt32()
		{
			if (!Has(4))
				return 0;
			int v = body[readIndex] | (body[readIndex + 1] << 8) | (body[readIndex + 2] << 16) | (body[readIndex + 3] << 24);
			readIndex += 4;
			return v;
		}

		public string ReadString()
		{
			short count = ReadInt16();
			if (Truncated)
				return string.Empty;
			if (count <= 0)
				return string.Empty;
			if (!Has(count))
				return string.Empty;
			string s = Encoding.UTF8.GetString(body, readIndex, count);
			readIndex += count;
			return s;
		}

		private bool Has(int count)
		{
			if (readIndex + count > Length)
			{
				Truncated = true;
				return false;
			}
			return true;
		}

		// --- writing (answer packets) ---

		public void WriteByte(byte value)
		{
			Reserve(1);
			body[Length++] = value;
		}

		public void WriteInt32(int value)
		{
			Reserve(4);
			body[Length++] = (byte)value;
			body[Length++] = (byte)(value >> 8);
			body[Length++] = (byte)(value >> 16);
			body[Length++] = (byte)(value >> 24);
		}

		public void WriteString(string value)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(value ?? string.Empty);
			Reserve(2 + bytes.Length);
			body[Length++] = (byte)bytes.Length;
			body[Length++] = (byte)(bytes.Length >> 8);
			Buffer.BlockCopy(bytes, 0, body, Length, bytes.Length);
			Length += bytes.Length;
		}

		private void Reserve(int count)
		{
			if (Length + count > body.Length)
				throw new InvalidOperationException("packet larger than " + PacketSize + " bytes");
		}

		/// <summary>The whole packet, header and body, as it goes on the wire.</summary>
		public byte[] ToBytes()
		{
			byte[] wire = new byte[HeaderSize + Length];
			wire[0] = (byte)Length;
			wire[1] = (byte)(Length >> 8);
			wire[2] = (byte)Protocol;
			wire[3] = (byte)(Protocol >> 8);
			Buffer.BlockCopy(body, 0, wire, HeaderSize, Length);
			return wire;
		}

		/// <summary>
		/// Reads one whole packet from the stream. Returns null at the end of the stream; throws
		/// InvalidDataException for a header that cannot be a packet.
		/// </summary>
		public static PacketFrame Read(Stream stream)
		{
			byte[] header = new byte[HeaderSize];
			if (!ReadExactly(stream, header, HeaderSize, true))
				return null;

			int bodyLength = (short)(header[0] | (header[1] << 8));
			short protocol = (short)(header[2] | (header[3] << 8));

			if (bodyLength < 0 || bodyLength + HeaderSize > PacketSize)
				throw new InvalidDataException("bad packet size " + (bodyLength + HeaderSize));

			byte[] payload = new byte[bodyLength];
			if (!ReadExactly(stream, payload, bodyLength, false))
				return null;

			return new PacketFrame(protocol, payload);
		}

		private static bool ReadExactly(Stream stream, byte[] buffer, int count, bool endAllowed)
		{
			int done = 0;
			while (done < count)
			{
				int n = stream.Read(buffer, done, count - done);
				if (n <= 0)
				{
					if (done == 0 && endAllowed)
						return false;
					throw new EndOfStreamException("connection closed inside a packet");
				}
				done += n;
			}
			return true;
		}
	}
}
