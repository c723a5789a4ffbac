/*
 * Builds the request messages for module 78. Each static method writes 78, then its sub-command
 * number, then its arguments in parameter order into a new MemoryStream, and hands the stream to
 * the caller.
 */
using System;
using System.IO;
namespace Proto{
	/**
	 * 联盟战模块
	 **/
	public class Module_78{
		/// <summary>
		/// Empty constructor; the builders are static and need no instance.
		/// </summary>
		public Module_78()
		{
		}

		/// <summary>
		/// 获取联盟战信息
		/// </summary>
		public static MemoryStream write_78_1(Byte type)
		{
			MemoryStream memoryStream_78_1 = new MemoryStream();
			proto_util.writeUByte(memoryStream_78_1, 78);
			proto_util.writeUByte(memoryStream_78_1, 1);
			proto_util.writeUByte(memoryStream_78_1, type);
			return memoryStream_78_1;
		}

		/// <summary>
		/// 获取联盟战详情
		/// </summary>
		public static MemoryStream write_78_2(Byte type, Byte id)
		{
			MemoryStream memoryStream_78_2 = new MemoryStream();
			proto_util.writeUByte(memoryStream_78_2, 78);
			proto_util.writeUByte(memoryStream_78_2, 2);
			// type and id are two separate bytes, written type first. For example, write_78_2(1,
			// 5) produces 78, 2, 1, 5.
			proto_util.writeUByte(memoryStream_78_2, type);
			proto_util.writeUByte(memoryStream_78_2, id);
			return memoryStream_78_2;
		}

		/// <summary>
		/// 退出地图(观战进程)
		/// </summary>
		public static MemoryStream write_78_3()
		{
			MemoryStream memoryStream_78_3 = new MemoryStream();
			proto_util.writeUByte(memoryStream_78_3, 78);
			// This request has no payload; only the header values 78 and 3 are sent.
			proto_util.writeUByte(memoryStream_78_3, 3);
			return memoryStream_78_3;
		}

		/// <summary>
		/// 进入城战观战
		/// </summary>
		public static MemoryStream write_78_4(Byte type)
		{
			MemoryStream memoryStream_78_4 = new MemoryStream();
			proto_util.writeUByte(memoryStream_78_4, 78);
			proto_util.writeUByte(memoryStream_78_4, 4);
			proto_util.writeUByte(memoryStream_78_4, type);
			return memoryStream_78_4;
		}


	}
}
