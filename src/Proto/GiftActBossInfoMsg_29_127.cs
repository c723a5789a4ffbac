/*
 * Decodes a uint actId, a uint expire, and then a run of PActBoss entries. The two uints share a
 * type, so only the call order keeps each in its field.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftActBossInfoMsg_29_127 : BaseProto
	{
		public uint actId;
		public uint expire;
		public List<PCustomDataType.PActBoss> list = new List<PCustomDataType.PActBoss>();
		
		public GiftActBossInfoMsg_29_127()
		{
		}
		
		/// <summary>
		/// 29*256 + 127 = 7551.
		/// </summary>
		public static int getCode()
		{
			return 7551;
		}

		public void read(MemoryStream msdata)
		{
			this.actId = proto_util.readUInt(msdata);
			this.expire = proto_util.readUInt(msdata);
			PCustomDataType.PActBoss.readLoop(msdata, this.list);
		}
	}
}
