/*
 * Decodes a run of PPearlInlay entries into list via PPearlInlay.readLoop. The list exists from
 * construction, so it is empty, never null, before read.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class ElemSoulPearlGroupMsg_148_4 : BaseProto
	{
		public List<PCustomDataType.PPearlInlay> list = new List<PCustomDataType.PPearlInlay>();
		
		public ElemSoulPearlGroupMsg_148_4()
		{
		}
		
		/// <summary>
		/// 148*256 + 4 = 37892.
		/// </summary>
		public static int getCode()
		{
			return 37892;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PPearlInlay.readLoop(msdata, this.list);
		}
	}
}
