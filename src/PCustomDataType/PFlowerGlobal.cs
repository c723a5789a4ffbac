/*
 * Serializes a record that nests two other protocol types: a signed type, then a PMdMatchPlayer
 * and a PSubTypeInfo written by their own methods, then num and presentTime. The nested fields sit
 * inline in the stream with no length prefix.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PFlowerGlobal : BaseProto
	{
		public int type;
		/// <summary>
		/// Both nested objects are created at declaration so read can fill them in place; setting
		/// either one to null makes read and write throw a NullReferenceException.
		/// </summary>
		public PMdMatchPlayer sender = new PMdMatchPlayer();
		public PSubTypeInfo receiver = new PSubTypeInfo();
		public uint num;
		public uint presentTime;
		
		public PFlowerGlobal()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			type = proto_util.readInt(msdata);
			sender.read(msdata);
			receiver.read(msdata);
			num = proto_util.readUInt(msdata);
			presentTime = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, (uint)type);
			sender.write(msdata);
			receiver.write(msdata);
			proto_util.writeUInt(msdata, num);
			proto_util.writeUInt(msdata, presentTime);
		}
		
		public static void readLoop( MemoryStream msdata, List<PFlowerGlobal> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PFlowerGlobal _v = new PFlowerGlobal();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PFlowerGlobal> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PFlowerGlobal _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
