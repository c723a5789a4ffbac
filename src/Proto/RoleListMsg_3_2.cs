namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// Decodes message 3-2, whose body is only a list of PBuff entries that readLoop reads into
	/// list.
	/// </summary>
	public class RoleListMsg_3_2 : BaseProto
	{
		public List<PCustomDataType.PBuff> list = new List<PCustomDataType.PBuff>();
		
		public RoleListMsg_3_2()
		{
		}
		
		/// <summary>
		/// 3*256 + 2 = 770.
		/// </summary>
		public static int getCode()
		{
			return 770;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PBuff.readLoop(msdata, this.list);
		}
	}
}
