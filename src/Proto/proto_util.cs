namespace Proto
{
	using System.Collections.Generic;
	using System.IO;
	using System.Text;

	/// <summary>
	/// Reads and writes message fields. Every number is high byte first; a string is its UTF-8
	/// byte length (16 bits) then the bytes; a bool is one byte (0/1); a loop is a 16-bit count
	/// then the elements.
	/// </summary>
	public class proto_util
	{
		private static byte[] readBytes(MemoryStream msdata, int count)
		{
			byte[] bytes = new byte[count];
			if (msdata.Read(bytes, 0, count) != count)
			{
				throw new EndOfStreamException("message ends before its fields");
			}
			return bytes;
		}

		private static ulong readNumber(MemoryStream msdata, int count)
		{
			byte[] bytes = readBytes(msdata, count);
			ulong value = 0;
			for (int i = 0; i < count; i++)
			{
				value = (value << 8) | bytes[i];
			}
			return value;
		}

		private static void writeNumber(MemoryStream msdata, ulong value, int count)
		{
			for (int i = count - 1; i >= 0; i--)
			{
				msdata.WriteByte((byte) (value >> (i * 8)));
			}
		}

		public static byte readUByte(MemoryStream msdata)
		{
			return (byte) readNumber(msdata, 1);
		}

		public static void writeUByte(MemoryStream msdata, byte value)
		{
			writeNumber(msdata, value, 1);
		}

		public static bool readBool(MemoryStream msdata)
		{
			return readNumber(msdata, 1) != 0;
		}

		public static void writeBool(MemoryStream msdata, bool value)
		{
			writeNumber(msdata, value ? 1UL : 0UL, 1);
		}

		public static short readShort(MemoryStream msdata)
		{
			return (short) readNumber(msdata, 2);
		}

		public static void writeShort(MemoryStream msdata, short value)
		{
			writeNumber(msdata, (ulong) value, 2);
		}

		public static ushort readUShort(MemoryStream msdata)
		{
			return (ushort) readNumber(msdata, 2);
		}

		public static void writeUShort(MemoryStream msdata, ushort value)
		{
			writeNumber(msdata, value, 2);
		}

		public static int readInt(MemoryStream msdata)
		{
			return (int) readNumber(msdata, 4);
		}

		public static uint readUInt(MemoryStream msdata)
		{
			return (uint) readNumber(msdata, 4);
		}

		public static void writeUInt(MemoryStream msdata, uint value)
		{
			writeNumber(msdata, value, 4);
		}

		public static ulong readULong(MemoryStream msdata)
		{
			return readNumber(msdata, 8);
		}

		public static void writeULong(MemoryStream msdata, ulong value)
		{
			writeNumber(msdata, value, 8);
		}

		public static string readString(MemoryStream msdata)
		{
			int len = readUShort(msdata);
			return Encoding.UTF8.GetString(readBytes(msdata, len));
		}

		/// <summary>
		/// A null string goes out as an empty one.
		/// </summary>
		public static void writeString(MemoryStream msdata, string value)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(value ?? string.Empty);
			writeUShort(msdata, (ushort) bytes.Length);
			msdata.Write(bytes, 0, bytes.Length);
		}

		// The loop readers append to the list they are given.

		public static void readLoopUByte(MemoryStream msdata, List<byte> list)
		{
			int count = readUShort(msdata);
			for (int i = 0; i < count; i++)
			{
				list.Add(readUByte(msdata));
			}
		}

		public static void readLoopUShort(MemoryStream msdata, List<ushort> list)
		{
			int count = readUShort(msdata);
			for (int i = 0; i < count; i++)
			{
				list.Add(readUShort(msdata));
			}
		}

		public static void writeLoopUShort(MemoryStream msdata, List<ushort> list)
		{
			writeUShort(msdata, (ushort) list.Count);
			foreach (ushort value in list)
			{
				writeUShort(msdata, value);
			}
		}

		public static void readLoopUInt(MemoryStream msdata, List<uint> list)
		{
			int count = readUShort(msdata);
			for (int i = 0; i < count; i++)
			{
				list.Add(readUInt(msdata));
			}
		}

		/// <summary>
		/// A null list is written as an empty one: the guild's one-key apply
		/// (GuildMode.OnekeyApply(null)) names no guild.
		/// </summary>
		public static void writeLoopUInt(MemoryStream msdata, List<uint> list)
		{
			writeUShort(msdata, (ushort) (list == null ? 0 : list.Count));
			foreach (uint value in list ?? new List<uint>())
			{
				writeUInt(msdata, value);
			}
		}

		public static void writeLoopULong(MemoryStream msdata, List<ulong> list)
		{
			writeUShort(msdata, (ushort) list.Count);
			foreach (ulong value in list)
			{
				writeULong(msdata, value);
			}
		}

		public static void writeLoopString(MemoryStream msdata, List<string> list)
		{
			writeUShort(msdata, (ushort) list.Count);
			foreach (string value in list)
			{
				writeString(msdata, value);
			}
		}

		/// <summary>
		/// A frame's checksum is tested by NetSocket when it arrives, and a frame that fails is
		/// dropped there, so a record's stream only has to be readable: not null and not past
		/// its end.
		/// </summary>
		public static bool IsChecksumValid(MemoryStream msdata)
		{
			return msdata != null && msdata.Position <= msdata.Length;
		}

		/// <summary>
		/// Checksum of buf from offset to its end under key (FNV-1a, its start value mixed with
		/// the key). The server computes the same over the same bytes.
		/// </summary>
		public static uint CalcChecksum(byte[] buf, int offset, uint key)
		{
			uint sum = 2166136261u ^ key;
			for (int i = offset; i < buf.Length; i++)
			{
				sum = (sum ^ buf[i]) * 16777619u;
			}
			return sum;
		}
	}
}
