/*
 * Decodes a message whose payload is a sequence of PMaterialBack records; getCode gives identifier
 * 19971, and read passes the stream and info list to readLoop.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	public class GoodsSendMaterialInfoMsg_78_3 : BaseProto
	{
		public List<PCustomDataType.PMaterialBack> info = new List<PCustomDataType.PMaterialBack>();

		public GoodsSendMaterialInfoMsg_78_3()
		{

		}

		public static int getCode()
		{
			return 19971; 
		} 
		
		public void read(MemoryStream msdata)
		{
			PCustomDataType.PMaterialBack.readLoop(msdata, info);
			
		}
	}
}
