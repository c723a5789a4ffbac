/*
 * Decodes message 3-57 into remainTime, two PKeyValue lists, expAdd and goods, and then six
 * unsigned 32-bit values.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class RoleOffHookInfoMsg_3_57 : BaseProto
	{
		public uint remainTime;
		public List<PCustomDataType.PKeyValue> expAdd = new List<PCustomDataType.PKeyValue>();
		public List<PCustomDataType.PKeyValue> goods = new List<PCustomDataType.PKeyValue>();
		public uint hookTime;
		public uint expBase;
		public uint expNext;
		public uint expPre;
		public uint lvlNext;
		public uint lvlPre;
		
		public RoleOffHookInfoMsg_3_57()
		{
		}
		
		/// <summary>
		/// 3*256 + 57 = 825.
		/// </summary>
		public static int getCode()
		{
			return 825;
		}

		public void read(MemoryStream msdata)
		{
			this.remainTime = proto_util.readUInt(msdata);
			// The two lists sit back to back right after remainTime; goods starts where expAdd
			// ended, so these calls must keep their order.
			PCustomDataType.PKeyValue.readLoop(msdata, this.expAdd);
			PCustomDataType.PKeyValue.readLoop(msdata, this.goods);
			// hookTime and the five exp and lvl fields follow both lists, so their values are only
			// correct if readLoop consumed every list entry.
			this.hookTime = proto_util.readUInt(msdata);
			this.expBase = proto_util.readUInt(msdata);
			this.expNext = proto_util.readUInt(msdata);
			this.expPre = proto_util.readUInt(msdata);
			this.lvlNext = proto_util.readUInt(msdata);
			this.lvlPre = proto_util.readUInt(msdata);
		}
	}
}
