/*
 * Decodes a message whose whole body is one uint, which read stores in val.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class SmeltEquipRcyleMsg_14_59 : BaseProto
	{
		public uint val;
		
		public SmeltEquipRcyleMsg_14_59()
		{
		}
		
		/// <summary>
		/// 14*256 + 59 = 3643.
		/// </summary>
		public static int getCode()
		{
			return 3643;
		}

		public void read(MemoryStream msdata)
		{
			this.val = proto_util.readUInt(msdata);
		}
	}
}
