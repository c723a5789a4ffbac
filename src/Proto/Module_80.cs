/*
 * Builds the request messages for module 80. Each static method writes 80, its sub-command and any
 * byte arguments into a new MemoryStream, and returns the stream to the caller.
 */
using System;
using System.IO;
namespace Proto{
	/**
	 * 仓库模块
	 **/
	public class Module_80{
		/// <summary>
		/// Empty constructor; the builders are static.
		/// </summary>
		public Module_80()
		{
		}

		/// <summary>
		/// 仓库打开
		/// </summary>
		public static MemoryStream write_80_1()
		{
			MemoryStream memoryStream_80_1 = new MemoryStream();
			proto_util.writeUByte(memoryStream_80_1, 80);
			proto_util.writeUByte(memoryStream_80_1, 1);
			return memoryStream_80_1;
		}

		/// <summary>
		/// 仓库添加
		/// </summary>
		public static MemoryStream write_80_2(Byte id, Byte type)
		{
			MemoryStream memoryStream_80_2 = new MemoryStream();
			proto_util.writeUByte(memoryStream_80_2, 80);
			proto_util.writeUByte(memoryStream_80_2, 2);
			// id is written before type, and both are single bytes. Since the two parameters have
			// the same type, passing them in the wrong order compiles and sends reversed values,
			// for example write_80_2(3, 1) gives 80, 2, 3, 1.
			proto_util.writeUByte(memoryStream_80_2, id);
			proto_util.writeUByte(memoryStream_80_2, type);
			return memoryStream_80_2;
		}

		/// <summary>
		/// 仓库清理
		/// </summary>
		public static MemoryStream write_80_3()
		{
			MemoryStream memoryStream_80_3 = new MemoryStream();
			proto_util.writeUByte(memoryStream_80_3, 80);
			proto_util.writeUByte(memoryStream_80_3, 3);
			return memoryStream_80_3;
		}

		/// <summary>
		/// 仓库格子拓展
		/// </summary>
		public static MemoryStream write_80_5(Byte id)
		{
			MemoryStream memoryStream_80_5 = new MemoryStream();
			proto_util.writeUByte(memoryStream_80_5, 80);
			proto_util.writeUByte(memoryStream_80_5, 5);
			// The request is the header followed by the single id byte.
			proto_util.writeUByte(memoryStream_80_5, id);
			return memoryStream_80_5;
		}


	}
}
