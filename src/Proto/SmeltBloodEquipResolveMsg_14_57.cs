namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// The answer to resolving blood equipment. Its command and field layout were chosen from its
	/// users: BloodControl.Request_14_57(list) asks it and BloodMode.UpdateMsg_14_57() takes no
	/// field, so it carries only the result code.
	/// </summary>
	public class SmeltBloodEquipResolveMsg_14_57 : BaseProto
	{
		public ushort code;
		
		public SmeltBloodEquipResolveMsg_14_57()
		{
		}
		
		/// <summary>
		/// 14*256 + 57 = 3641.
		/// </summary>
		public static int getCode()
		{
			return 3641;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
