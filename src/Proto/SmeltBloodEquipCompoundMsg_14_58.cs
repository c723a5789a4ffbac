namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// The answer to compounding a worn blood equipment piece. Its command and field layout were
	/// chosen from its users: BloodControl.Request_14_58(pos) asks it and BloodMode.UpdateMsg_14_58()
	/// takes no field, so it carries only the result code.
	/// </summary>
	public class SmeltBloodEquipCompoundMsg_14_58 : BaseProto
	{
		public ushort code;
		
		public SmeltBloodEquipCompoundMsg_14_58()
		{
		}
		
		/// <summary>
		/// 14*256 + 58 = 3642.
		/// </summary>
		public static int getCode()
		{
			return 3642;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
