/*
 * Decodes a message whose whole body is a block of PSubjob entries, which PSubjob.readLoop reads
 * into list.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class SubjobInfoMsg_141_1 : BaseProto
	{
		public List<PCustomDataType.PSubjob> list = new List<PCustomDataType.PSubjob>();
		
		public SubjobInfoMsg_141_1()
		{
		}
		
		/// <summary>
		/// 141*256 + 1 = 36097.
		/// </summary>
		public static int getCode()
		{
			return 36097;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PSubjob.readLoop(msdata, this.list);
		}
	}
}
