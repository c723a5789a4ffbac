/*
 * Builds the single header-only module 84 request, made of the values 84 and 2, in a new
 * MemoryStream.
 */
using System.IO;
namespace Proto{
	/**
	 * 村长模块
	 **/
	public class Module_84{
		public Module_84()
		{
		}

		/// <summary>
		/// 下发消息以及剩余有效时间
		/// </summary>
		public static MemoryStream write_84_2()
		{
			MemoryStream memoryStream_84_2 = new MemoryStream();
			proto_util.writeUByte(memoryStream_84_2, 84);
			proto_util.writeUByte(memoryStream_84_2, 2);
			return memoryStream_84_2;
		}


	}
}
