/*
 * Serializes one follow relation: role id, name, server id, icon, job byte and an isFollowMe
 * value, read and written in that order. readLoop and writeLoop frame lists with a short count.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PZoneMomentFollow : BaseProto
	{
		public uint roleId;
		public string name = string.Empty;
		public uint servId;
		public string customIcon = string.Empty;
		public byte job;
		public uint isFollowMe;
		
		public PZoneMomentFollow()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			roleId = proto_util.readUInt(msdata);
			name = proto_util.readString(msdata);
			// Here servId is read as a uint, while PZoneMoment and PZoneMomentForwardInfo carry
			// servId as a ushort, so their field helpers cannot be swapped between the types.
			servId = proto_util.readUInt(msdata);
			customIcon = proto_util.readString(msdata);
			job = proto_util.readUByte(msdata);
			// isFollowMe is a full uint on the wire, not a byte.
			isFollowMe = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, roleId);
			proto_util.writeString(msdata, name);
			proto_util.writeUInt(msdata, servId);
			proto_util.writeString(msdata, customIcon);
			proto_util.writeUByte(msdata, job);
			proto_util.writeUInt(msdata, isFollowMe);
		}
		
		public static void readLoop( MemoryStream msdata, List<PZoneMomentFollow> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PZoneMomentFollow _v = new PZoneMomentFollow();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PZoneMomentFollow> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PZoneMomentFollow _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
