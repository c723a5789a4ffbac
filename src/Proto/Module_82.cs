/*
 * Builds the request messages for module 82. Each static method writes 82 and its sub-command into
 * a new MemoryStream, adds at most one id, and returns the stream for the caller to send.
 */
using System;
using System.IO;
namespace Proto{
	/**
	 * 好友模块
	 **/
	public class Module_82{
		/// <summary>
		/// Empty constructor; builders are static.
		/// </summary>
		public Module_82()
		{
		}

		/// <summary>
		/// 获取好友
		/// </summary>
		public static MemoryStream write_82_1()
		{
			MemoryStream memoryStream_82_1 = new MemoryStream();
			proto_util.writeUByte(memoryStream_82_1, 82);
			// Sub-commands 1, 2, 3, 6, 9 and 20 send only the header, so each is identified by its
			// second value alone.
			proto_util.writeUByte(memoryStream_82_1, 1);
			return memoryStream_82_1;
		}

		/// <summary>
		/// 好友请求
		/// </summary>
		public static MemoryStream write_82_2()
		{
			MemoryStream memoryStream_82_2 = new MemoryStream();
			proto_util.writeUByte(memoryStream_82_2, 82);
			proto_util.writeUByte(memoryStream_82_2, 2);
			return memoryStream_82_2;
		}

		/// <summary>
		/// 好友列表
		/// </summary>
		public static MemoryStream write_82_3()
		{
			MemoryStream memoryStream_82_3 = new MemoryStream();
			proto_util.writeUByte(memoryStream_82_3, 82);
			proto_util.writeUByte(memoryStream_82_3, 3);
			return memoryStream_82_3;
		}

		/// <summary>
		/// 黑名单列表
		/// </summary>
		public static MemoryStream write_82_4(UInt32 id)
		{
			MemoryStream memoryStream_82_4 = new MemoryStream();
			proto_util.writeUByte(memoryStream_82_4, 82);
			proto_util.writeUByte(memoryStream_82_4, 4);
			// id is a UInt32 here, while write_82_7 sends a UInt64 id. The same number therefore
			// takes a different width in each request.
			proto_util.writeUInt(memoryStream_82_4, id);
			return memoryStream_82_4;
		}

		/// <summary>
		/// 被加好友列表
		/// </summary>
		public static MemoryStream write_82_6()
		{
			MemoryStream memoryStream_82_6 = new MemoryStream();
			proto_util.writeUByte(memoryStream_82_6, 82);
			proto_util.writeUByte(memoryStream_82_6, 6);
			return memoryStream_82_6;
		}

		/// <summary>
		/// 查看信息
		/// </summary>
		public static MemoryStream write_82_7(UInt64 id)
		{
			MemoryStream memoryStream_82_7 = new MemoryStream();
			proto_util.writeUByte(memoryStream_82_7, 82);
			proto_util.writeUByte(memoryStream_82_7, 7);
			// id goes through the 64-bit writer, so a role id wider than 32 bits fits here.
			proto_util.writeULong(memoryStream_82_7, id);
			return memoryStream_82_7;
		}

		/// <summary>
		/// 推荐好友
		/// </summary>
		public static MemoryStream write_82_9()
		{
			MemoryStream memoryStream_82_9 = new MemoryStream();
			proto_util.writeUByte(memoryStream_82_9, 82);
			proto_util.writeUByte(memoryStream_82_9, 9);
			return memoryStream_82_9;
		}

		/// <summary>
		/// 附近的人
		/// </summary>
		public static MemoryStream write_82_20()
		{
			MemoryStream memoryStream_82_20 = new MemoryStream();
			// Header-only request made up of 82 and 20.
			proto_util.writeUByte(memoryStream_82_20, 82);
			proto_util.writeUByte(memoryStream_82_20, 20);
			return memoryStream_82_20;
		}


	}
}
