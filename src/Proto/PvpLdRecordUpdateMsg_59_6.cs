/*
 * Message holding a list of PPvpLdUpdate entries, which read fills from the given stream through
 * that type's readLoop.
 */
using System.Collections.Generic;
using System.IO;
namespace Proto
{	
	public class PvpLdRecordUpdateMsg_59_6 : BaseProto
	{
		public List<PCustomDataType.PPvpLdUpdate> info = new List<PCustomDataType.PPvpLdUpdate>();

		public PvpLdRecordUpdateMsg_59_6()
		{
		}

		public static int getCode()
		{
			// 15110 is 59*256+6, matching the _59_6 suffix of the class name.
			return 15110;
		}


		public void read(MemoryStream msdata)
		{
            PCustomDataType.PPvpLdUpdate.readLoop(msdata,info);
		}
	}//end class PvpLdRecordUpdateMsg_59_6
}//end namespace Proto
