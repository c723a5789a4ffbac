/*
 * Message holding a list of PKeyValue pairs, which read fills from the given stream through that
 * type's readLoop.
 */
using System.Collections.Generic;
using System.IO;
namespace Proto
{	
	public class FieldBossStatusMsg_58_4 : BaseProto
	{
		public List<PCustomDataType.PKeyValue> list = new List<PCustomDataType.PKeyValue>();

		public FieldBossStatusMsg_58_4()
		{
		}

		public static int getCode()
		{
			// 14852 is 58*256+4, matching the _58_4 suffix of the class name.
			return 14852;
		}


		public void read(MemoryStream msdata)
		{
            PCustomDataType.PKeyValue.readLoop(msdata,list);
		}
	}//end class FieldBossStatusMsg_58_4
}//end namespace Proto
