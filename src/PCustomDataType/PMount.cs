/*
 * Serializes a mount as its mountId followed by a nested list of equipped PGoods, which the PGoods
 * loop helpers encode with their own count.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PMount : BaseProto
	{
		public uint mountId;
		/// <summary>
		/// Initialized here so a new mount starts with no equips and read can fill the list
		/// directly.
		/// </summary>
		public List<PGoods> equips = new List<PGoods>();
		
		public PMount()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			mountId = proto_util.readUInt(msdata);
			PGoods.readLoop(msdata, equips);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, mountId);
			PGoods.writeLoop(msdata, equips);
		}
		
		/// <summary>
		/// Each mount's equips are read fully before the next mount begins.
		/// </summary>
		public static void readLoop( MemoryStream msdata, List<PMount> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PMount _v = new PMount();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PMount> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PMount _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
