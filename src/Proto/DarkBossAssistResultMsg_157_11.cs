/*
 * Decodes a dark boss assist result: result, an icon, job and name, a looped reward list, then
 * sex.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class DarkBossAssistResultMsg_157_11 : BaseProto
	{
		public uint result;
		public string customIcon = string.Empty;
		public byte job;
		public string name = string.Empty;
		public List<PCustomDataType.PKeyValue> reward = new List<PCustomDataType.PKeyValue>();
		public byte sex;
		
		public DarkBossAssistResultMsg_157_11()
		{
		}
		
		/// <summary>
		/// 157*256 + 11 = 40203.
		/// </summary>
		public static int getCode()
		{
			return 40203;
		}

		public void read(MemoryStream msdata)
		{
			this.result = proto_util.readUInt(msdata);
			this.customIcon = proto_util.readString(msdata);
			this.job = proto_util.readUByte(msdata);
			this.name = proto_util.readString(msdata);
			PCustomDataType.PKeyValue.readLoop(msdata, this.reward);
			// sex is read after the reward list, so it is right only once readLoop has taken every
			// reward entry.
			this.sex = proto_util.readUByte(msdata);
		}
	}
}
