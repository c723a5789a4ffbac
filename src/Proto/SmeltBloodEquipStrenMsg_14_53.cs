namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// The answer to strengthening a blood equipment slot. Its command and field layout were chosen
	/// from its users: BloodControl.Request_14_53(pos) asks it, and BloodMode.UpdateMsg_14_53(byte
	/// pos, ushort lv) takes the slot and its new strengthen level, after a result code as the
	/// module's other answers to a press carry.
	/// </summary>
	public class SmeltBloodEquipStrenMsg_14_53 : BaseProto
	{
		public ushort code;
		public byte pos;
		public ushort lv;
		
		public SmeltBloodEquipStrenMsg_14_53()
		{
		}
		
		/// <summary>
		/// 14*256 + 53 = 3637.
		/// </summary>
		public static int getCode()
		{
			return 3637;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.pos = proto_util.readUByte(msdata);
			this.lv = proto_util.readUShort(msdata);
		}
	}
}
