/*
 * Builds the request messages for module 83. Each static method writes 83 and its sub-command into
 * a new MemoryStream, with write_83_4 adding one type byte, and returns the stream.
 */
using System;
using System.IO;
namespace Proto{
	/**
	 * 邮件模块
	 **/
	public class Module_83{
		/// <summary>
		/// Empty constructor; all builders are static.
		/// </summary>
		public Module_83()
		{
		}

		/// <summary>
		/// 登陆邮件日志
		/// </summary>
		public static MemoryStream write_83_1()
		{
			MemoryStream memoryStream_83_1 = new MemoryStream();
			proto_util.writeUByte(memoryStream_83_1, 83);
			proto_util.writeUByte(memoryStream_83_1, 1);
			return memoryStream_83_1;
		}

		/// <summary>
		/// 获取未读邮件信息
		/// </summary>
		public static MemoryStream write_83_2()
		{
			MemoryStream memoryStream_83_2 = new MemoryStream();
			proto_util.writeUByte(memoryStream_83_2, 83);
			proto_util.writeUByte(memoryStream_83_2, 2);
			return memoryStream_83_2;
		}

		/// <summary>
		/// 领取附件
		/// </summary>
		public static MemoryStream write_83_3()
		{
			MemoryStream memoryStream_83_3 = new MemoryStream();
			proto_util.writeUByte(memoryStream_83_3, 83);
			proto_util.writeUByte(memoryStream_83_3, 3);
			return memoryStream_83_3;
		}

		/// <summary>
		/// 删除或者清空邮件
		/// </summary>
		public static MemoryStream write_83_4(Byte type)
		{
			MemoryStream memoryStream_83_4 = new MemoryStream();
			proto_util.writeUByte(memoryStream_83_4, 83);
			proto_util.writeUByte(memoryStream_83_4, 4);
			// type is the only payload. Any byte value is sent, and this one byte is what chooses
			// between deleting and clearing.
			proto_util.writeUByte(memoryStream_83_4, type);
			return memoryStream_83_4;
		}


	}
}
