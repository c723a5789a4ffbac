/*
 * Serializes a forwarded zone post with the same leading fields as PZoneMoment, from id through
 * time, followed by a list of picture strings. PZoneMoment embeds lists of these both for
 * forwardMoment and for forwards. read and write keep one order, and readLoop and writeLoop frame
 * lists with a short count.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PZoneMomentForwardInfo : BaseProto
	{
		public uint id;
		public uint birthday;
		public string content = string.Empty;
		public string customIcon = string.Empty;
		public byte job;
		public string name = string.Empty;
		public uint roleId;
		public ushort servId;
		public uint sex;
		public uint time;
		public List<string> pictures = new List<string>();
		
		public PZoneMomentForwardInfo()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			id = proto_util.readUInt(msdata);
			birthday = proto_util.readUInt(msdata);
			content = proto_util.readString(msdata);
			customIcon = proto_util.readString(msdata);
			job = proto_util.readUByte(msdata);
			name = proto_util.readString(msdata);
			roleId = proto_util.readUInt(msdata);
			servId = proto_util.readUShort(msdata);
			sex = proto_util.readUInt(msdata);
			time = proto_util.readUInt(msdata);
			// The picture count is a ushort read directly here, so a value of 2 means two strings
			// follow.
			ushort picturesCount = proto_util.readUShort(msdata);
			for (int i = 0; i < picturesCount; i++)
			{
				// Strings are appended, so pictures keeps any entries it held before read.
				pictures.Add(proto_util.readString(msdata));
			}
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, id);
			proto_util.writeUInt(msdata, birthday);
			proto_util.writeString(msdata, content);
			proto_util.writeString(msdata, customIcon);
			proto_util.writeUByte(msdata, job);
			proto_util.writeString(msdata, name);
			proto_util.writeUInt(msdata, roleId);
			proto_util.writeUShort(msdata, servId);
			proto_util.writeUInt(msdata, sex);
			proto_util.writeUInt(msdata, time);
			// writeLoopString puts the pictures at the end of the record, where read takes them.
			proto_util.writeLoopString(msdata, pictures);
		}
		
		public static void readLoop( MemoryStream msdata, List<PZoneMomentForwardInfo> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PZoneMomentForwardInfo _v = new PZoneMomentForwardInfo();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PZoneMomentForwardInfo> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PZoneMomentForwardInfo _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
