/*
 * Decodes a 3-57 body into four unsigned 32-bit values, hookTime, remainTime, lvl and exp,
 * followed by a list of PKeyValue entries read into goods.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class RoleOffHookRewardMsg_3_57 : BaseProto
	{
		public uint hookTime;
		public uint remainTime;
		public uint lvl;
		public uint exp;
		public List<PCustomDataType.PKeyValue> goods = new List<PCustomDataType.PKeyValue>();
		
		public RoleOffHookRewardMsg_3_57()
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
			this.hookTime = proto_util.readUInt(msdata);
			this.remainTime = proto_util.readUInt(msdata);
			this.lvl = proto_util.readUInt(msdata);
			this.exp = proto_util.readUInt(msdata);
			// goods is last, so readLoop runs only after the four fixed-width fields before it.
			PCustomDataType.PKeyValue.readLoop(msdata, this.goods);
		}
	}
}
