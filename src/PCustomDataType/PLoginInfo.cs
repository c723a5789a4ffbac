/*
 * Carries a character's identity and appearance as sixteen fields that read and write walk in one
 * fixed order. Strings, bytes and 32-bit values are interleaved with no tags between them, so
 * inserting or reordering a field shifts every field after it. The change must be made in both
 * methods and on the peer.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PLoginInfo : BaseProto
	{
		/// <summary>
		/// Initialised to an empty string so a fresh instance can be written before any read
		/// without passing null to writeString.
		/// </summary>
		public string name = string.Empty;
		public uint id;
		public byte job;
		public byte sex;
		public int level;
		public string customIcon = string.Empty;
		public byte turnLvl;
		public uint fashionId;
		public uint weaponId;
		public uint wing;
		public byte weaponStar;
		public uint head;
		public uint hair;
		public uint glasses;
		public uint mouth;
		public uint hat;
		
		public PLoginInfo()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			name = proto_util.readString(msdata);
			id = proto_util.readUInt(msdata);
			// job and sex are single bytes, so their values range from 0 to 255. turnLvl and
			// weaponStar below have the same width.
			job = proto_util.readUByte(msdata);
			sex = proto_util.readUByte(msdata);
			level = proto_util.readInt(msdata);
			customIcon = proto_util.readString(msdata);
			turnLvl = proto_util.readUByte(msdata);
			fashionId = proto_util.readUInt(msdata);
			weaponId = proto_util.readUInt(msdata);
			wing = proto_util.readUInt(msdata);
			weaponStar = proto_util.readUByte(msdata);
			head = proto_util.readUInt(msdata);
			hair = proto_util.readUInt(msdata);
			glasses = proto_util.readUInt(msdata);
			mouth = proto_util.readUInt(msdata);
			hat = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeString(msdata, name);
			proto_util.writeUInt(msdata, id);
			proto_util.writeUByte(msdata, job);
			proto_util.writeUByte(msdata, sex);
			// level is signed and written with writeUInt. The cast keeps the bit pattern, and read
			// restores it with readInt.
			proto_util.writeUInt(msdata, (uint)level);
			proto_util.writeString(msdata, customIcon);
			proto_util.writeUByte(msdata, turnLvl);
			proto_util.writeUInt(msdata, fashionId);
			proto_util.writeUInt(msdata, weaponId);
			proto_util.writeUInt(msdata, wing);
			proto_util.writeUByte(msdata, weaponStar);
			proto_util.writeUInt(msdata, head);
			proto_util.writeUInt(msdata, hair);
			proto_util.writeUInt(msdata, glasses);
			proto_util.writeUInt(msdata, mouth);
			proto_util.writeUInt(msdata, hat);
		}
		
		public static void readLoop( MemoryStream msdata, List<PLoginInfo> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PLoginInfo _v = new PLoginInfo();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PLoginInfo> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PLoginInfo _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
