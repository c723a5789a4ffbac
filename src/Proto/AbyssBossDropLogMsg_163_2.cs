/*
 * Identifies message 41730 through getCode; read consumes nothing from the stream, so an instance
 * holds no decoded fields.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class AbyssBossDropLogMsg_163_2 : BaseProto
	{
		
		public AbyssBossDropLogMsg_163_2()
		{
		}
		
		/// <summary>
		/// 163*256 + 2 = 41730.
		/// </summary>
		public static int getCode()
		{
			return 41730;
		}

		public void read(MemoryStream msdata)
		{
		}
	}
}
