/*
 * Decodes door info. read takes nextOpenTime as an unsigned int, then fills aliveMaps with
 * unsigned shorts through readLoopUShort.
 */
namespace Proto
{
	using System.IO;
	using System.Collections.Generic;
	
	public class ZorkDoorInfoMsg_156_1
	{
		/// <summary>
		/// 下一次开启时间，不一定能开，表示一个周期的时间，若开了，需要等过这个时间才可能下一次再开
		/// </summary>
		public uint nextOpenTime;
		/// <summary>
		/// 已经开启的地图列表
		/// </summary>
		public List<ushort> aliveMaps = new List<ushort> ();
		
		
		public ZorkDoorInfoMsg_156_1()
		{
		}
		
		public static int getCode()
		{
			return 39937;
		}

		/// <summary>
		/// 从消息缓冲中读取协议数据
		/// </summary>
		public void read(MemoryStream msdata)
		{			
			this.nextOpenTime = proto_util.readUInt(msdata);
			// The map list is read after the time, so the fixed-size field comes first on the
			// wire.
			proto_util.readLoopUShort(msdata, this.aliveMaps);
		}
	}
}
