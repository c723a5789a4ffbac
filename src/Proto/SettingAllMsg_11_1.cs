namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// The answer to asking all of the role's saved settings (11_1). Its command and field layout
	/// were chosen from its users: SystemSettingMode.GetAllSystemSetting asks it, and
	/// SystemSettingMode.OnSettingAll(list1, list2) takes the setting keys (list1) and their values
	/// at the same index (list2).
	/// </summary>
	public class SettingAllMsg_11_1 : BaseProto
	{
		public List<uint> list1 = new List<uint>();
		public List<uint> list2 = new List<uint>();
		
		public SettingAllMsg_11_1()
		{
		}
		
		/// <summary>
		/// 11*256 + 1 = 2817.
		/// </summary>
		public static int getCode()
		{
			return 2817;
		}

		public void read(MemoryStream msdata)
		{
			proto_util.readLoopUInt(msdata, this.list1);
			proto_util.readLoopUInt(msdata, this.list2);
		}
	}
}
