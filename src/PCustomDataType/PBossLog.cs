/*
 * Carries map, boss and goods ids, a role name, a time value and a type. They are serialised in
 * one fixed order, so write's output is exactly what read expects, and lists get a short count
 * prefix.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PBossLog : BaseProto
	{
		public uint mapId;
		public uint bossId;
		public uint goodsId;
		/// <summary>
		/// Starts as an empty string, so a fresh instance has a value to pass to writeString before
		/// any read.
		/// </summary>
		public string roleName = string.Empty;
		public uint mTime;
		public uint type;
		
		public PBossLog()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			mapId = proto_util.readUInt(msdata);
			bossId = proto_util.readUInt(msdata);
			goodsId = proto_util.readUInt(msdata);
			roleName = proto_util.readString(msdata);
			mTime = proto_util.readUInt(msdata);
			type = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, mapId);
			proto_util.writeUInt(msdata, bossId);
			proto_util.writeUInt(msdata, goodsId);
			proto_util.writeString(msdata, roleName);
			proto_util.writeUInt(msdata, mTime);
			proto_util.writeUInt(msdata, type);
		}
		
		public static void readLoop( MemoryStream msdata, List<PBossLog> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PBossLog _v = new PBossLog();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PBossLog> p )
		{
			// p.Count is cast to short, so a list must hold at most 32767 entries for the count to
			// match the records written.
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PBossLog _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
