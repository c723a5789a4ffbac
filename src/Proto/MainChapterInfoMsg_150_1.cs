namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MainChapterInfoMsg_150_1 : BaseProto
	{
		/// <summary>
		/// The targets of the chapter being worked on.
		/// </summary>
		public List<PCustomDataType.PMainChapter> list = new List<PCustomDataType.PMainChapter>();
		
		public MainChapterInfoMsg_150_1()
		{
		}
		
		/// <summary>
		/// 150*256 + 1 = 38401.
		/// </summary>
		public static int getCode()
		{
			return 38401;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PMainChapter.readLoop(msdata, this.list);
		}
	}
}
