namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// The answer to awakening a blood equipment slot. Its command and field layout were chosen from
	/// its users: BloodControl.Request_14_54(pos) asks it, and BloodMode.UpdateMsg_14_54(byte pos,
	/// ushort lv) takes the slot and its new awaken level, after a result code as the module's
	/// other answers to a press carry.
	/// </summary>
	public class SmeltBloodEquipEvolveMsg_14_54 : BaseProto
	{
		public ushort code;
		public byte pos;
		public ushort lv;
		
		public SmeltBloodEquipEvolveMsg_14_54()
		{
		}
		
		/// <summary>
		/// 14*256 + 54 = 3638.
		/// </summary>
		public static int getCode()
		{
			return 3638;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.pos = proto_util.readUByte(msdata);
			this.lv = proto_util.readUShort(msdata);
		}
	}
}
