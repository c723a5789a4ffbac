/*
 * Serializes six integer fields followed by a variable-length passedList of unsigned integers. The
 * scalars go first and the list follows through proto_util's uint loop helpers. readLoop and
 * writeLoop wrap whole records with a short count.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PDungeonMapInfo : BaseProto
	{
		public int buyTimes;
		public uint group;
		public uint remainTimes;
		public uint isFalseCopy;
		public uint mopUpCd;
		public uint mopUpTimes;
		/// <summary>
		/// The list is created at declaration, so read can fill it and write can walk it without a
		/// null check.
		/// </summary>
		public List<uint> passedList = new List<uint>();
		
		public PDungeonMapInfo()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			buyTimes = proto_util.readInt(msdata);
			group = proto_util.readUInt(msdata);
			remainTimes = proto_util.readUInt(msdata);
			isFalseCopy = proto_util.readUInt(msdata);
			mopUpCd = proto_util.readUInt(msdata);
			mopUpTimes = proto_util.readUInt(msdata);
			proto_util.readLoopUInt(msdata, passedList);
		}
		
		public void write( MemoryStream msdata )
		{
			// buyTimes is the only signed field; the cast to uint carries its bits unchanged,
			// which matches readInt on the way in.
			proto_util.writeUInt(msdata, (uint)buyTimes);
			proto_util.writeUInt(msdata, group);
			proto_util.writeUInt(msdata, remainTimes);
			proto_util.writeUInt(msdata, isFalseCopy);
			proto_util.writeUInt(msdata, mopUpCd);
			proto_util.writeUInt(msdata, mopUpTimes);
			proto_util.writeLoopUInt(msdata, passedList);
		}
		
		public static void readLoop( MemoryStream msdata, List<PDungeonMapInfo> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PDungeonMapInfo _v = new PDungeonMapInfo();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PDungeonMapInfo> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PDungeonMapInfo _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
