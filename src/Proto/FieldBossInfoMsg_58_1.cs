/*
 * Message holding a list of PFieldBoss entries, which read fills from the given stream through
 * that type's readLoop.
 */
using System.Collections.Generic;
using System.IO;
namespace Proto
{	
	public class FieldBossInfoMsg_58_1 : BaseProto
	{
		public List<PCustomDataType.PFieldBoss> info = new List<PCustomDataType.PFieldBoss>();

		public FieldBossInfoMsg_58_1()
		{
		}

		public static int getCode()
		{
			// 14849 is 58*256+1, matching the _58_1 suffix of the class name.
			return 14849;
		}


		public void read(MemoryStream msdata)
		{
            PCustomDataType.PFieldBoss.readLoop(msdata,info);
		}
	}//end class FieldBossInfoMsg_58_1
}//end namespace Proto
