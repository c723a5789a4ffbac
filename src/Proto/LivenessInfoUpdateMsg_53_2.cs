/*
 * Decodes message 53/2: a ushort value, then a single PLiveness that reads itself into the
 * preallocated info object, unlike the PLiveness list read in 53/1.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class LivenessInfoUpdateMsg_53_2 : BaseProto
	{
		public ushort value;
		public PCustomDataType.PLiveness info = new PCustomDataType.PLiveness();
		
		public LivenessInfoUpdateMsg_53_2()
		{
		}
		
		/// <summary>
		/// 53*256 + 2 = 13570.
		/// </summary>
		public static int getCode()
		{
			return 13570;
		}

		public void read(MemoryStream msdata)
		{
			this.value = proto_util.readUShort(msdata);
			this.info.read(msdata);
		}
	}
}
