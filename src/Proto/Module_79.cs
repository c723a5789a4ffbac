/*
 * Builds the request messages for module 79. Each static method writes 79 and its sub-command into
 * a new MemoryStream, adds any byte argument, and returns the stream without keeping it.
 */
using System;
using System.IO;
namespace Proto{
	/**
	 * 联盟调查模块
	 **/
	public class Module_79{
		/// <summary>
		/// Empty constructor; all builders are static.
		/// </summary>
		public Module_79()
		{
		}

		/// <summary>
		/// 获取联盟调查信息
		/// </summary>
		public static MemoryStream write_79_1()
		{
			MemoryStream memoryStream_79_1 = new MemoryStream();
			proto_util.writeUByte(memoryStream_79_1, 79);
			proto_util.writeUByte(memoryStream_79_1, 1);
			return memoryStream_79_1;
		}

		/// <summary>
		/// 领取联盟调查奖励
		/// </summary>
		public static MemoryStream write_79_2(Byte pos)
		{
			MemoryStream memoryStream_79_2 = new MemoryStream();
			proto_util.writeUByte(memoryStream_79_2, 79);
			proto_util.writeUByte(memoryStream_79_2, 2);
			// pos is a Byte, so positions from 0 to 255 can be sent. No bounds check is made here.
			proto_util.writeUByte(memoryStream_79_2, pos);
			return memoryStream_79_2;
		}

		/// <summary>
		/// 重置调查
		/// </summary>
		public static MemoryStream write_79_3()
		{
			MemoryStream memoryStream_79_3 = new MemoryStream();
			proto_util.writeUByte(memoryStream_79_3, 79);
			proto_util.writeUByte(memoryStream_79_3, 3);
			return memoryStream_79_3;
		}

		/// <summary>
		/// 领取自动领取一键领取
		/// </summary>
		public static MemoryStream write_79_4()
		{
			MemoryStream memoryStream_79_4 = new MemoryStream();
			// This request is header-only, so it differs from write_79_3 only in the second header
			// value.
			proto_util.writeUByte(memoryStream_79_4, 79);
			proto_util.writeUByte(memoryStream_79_4, 4);
			return memoryStream_79_4;
		}


	}
}
