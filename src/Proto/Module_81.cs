/*
 * Builds the request messages for module 81. Each static method writes 81 and its sub-command into
 * a new MemoryStream, then its arguments in parameter order, and returns the stream. Container
 * selectors are bytes and item ids are 32-bit values throughout, and one builder ends with a list
 * written by writeLoopUInt. No state is kept between calls.
 */
using System;
using System.IO;
using System.Collections.Generic;
namespace Proto{
	/**
	 * 背包模块
	 **/
	public class Module_81{
		/// <summary>
		/// Empty constructor; all builders are static.
		/// </summary>
		public Module_81()
		{
		}

		/// <summary>
		/// 分类背包加载
		/// </summary>
		public static MemoryStream write_81_1(Byte repos)
		{
			MemoryStream memoryStream_81_1 = new MemoryStream();
			proto_util.writeUByte(memoryStream_81_1, 81);
			proto_util.writeUByte(memoryStream_81_1, 1);
			// repos is a single byte that selects what to load.
			proto_util.writeUByte(memoryStream_81_1, repos);
			return memoryStream_81_1;
		}

		/// <summary>
		/// 背包移动
		/// </summary>
		public static MemoryStream write_81_3(Byte fromRepos, UInt32 id, Byte toRepos, UInt16 pos)
		{
			MemoryStream memoryStream_81_3 = new MemoryStream();
			proto_util.writeUByte(memoryStream_81_3, 81);
			proto_util.writeUByte(memoryStream_81_3, 3);
			// The payload order is fromRepos, id, toRepos, pos. For example, write_81_3(1, 500, 2,
			// 10) writes 81, 3, 1, 500, 2, 10, with pos as a 16-bit value.
			proto_util.writeUByte(memoryStream_81_3, fromRepos);
			proto_util.writeUInt(memoryStream_81_3, id);
			proto_util.writeUByte(memoryStream_81_3, toRepos);
			proto_util.writeUShort(memoryStream_81_3, pos);
			return memoryStream_81_3;
		}

		/// <summary>
		/// 背包交换
		/// </summary>
		public static MemoryStream write_81_4(Byte reposA, UInt32 ida, Byte reposB, UInt32 idb)
		{
			MemoryStream memoryStream_81_4 = new MemoryStream();
			proto_util.writeUByte(memoryStream_81_4, 81);
			proto_util.writeUByte(memoryStream_81_4, 4);
			// The payload order is reposA, ida, reposB, idb, alternating a byte selector and a
			// 32-bit id. Swapping the A and B arguments still compiles and changes which item is
			// named first.
			proto_util.writeUByte(memoryStream_81_4, reposA);
			proto_util.writeUInt(memoryStream_81_4, ida);
			proto_util.writeUByte(memoryStream_81_4, reposB);
			proto_util.writeUInt(memoryStream_81_4, idb);
			return memoryStream_81_4;
		}

		/// <summary>
		/// 使用道具
		/// </summary>
		public static MemoryStream write_81_5(Byte repos, UInt32 id, Byte autoEat)
		{
			MemoryStream memoryStream_81_5 = new MemoryStream();
			proto_util.writeUByte(memoryStream_81_5, 81);
			proto_util.writeUByte(memoryStream_81_5, 5);
			proto_util.writeUByte(memoryStream_81_5, repos);
			proto_util.writeUInt(memoryStream_81_5, id);
			// autoEat is sent as a byte, not through writeBool, so values other than 0 and 1 also
			// pass through unchanged.
			proto_util.writeUByte(memoryStream_81_5, autoEat);
			return memoryStream_81_5;
		}

		/// <summary>
		/// 清理背包
		/// </summary>
		public static MemoryStream write_81_6()
		{
			MemoryStream memoryStream_81_6 = new MemoryStream();
			proto_util.writeUByte(memoryStream_81_6, 81);
			proto_util.writeUByte(memoryStream_81_6, 6);
			return memoryStream_81_6;
		}

		/// <summary>
		/// 背包，精灵学技能 子功能7
		/// </summary>
		public static MemoryStream write_81_7(UInt32 soulId)
		{
			MemoryStream memoryStream_81_7 = new MemoryStream();
			proto_util.writeUByte(memoryStream_81_7, 81);
			proto_util.writeUByte(memoryStream_81_7, 7);
			// soulId is the only payload and is written as a 32-bit value.
			proto_util.writeUInt(memoryStream_81_7, soulId);
			return memoryStream_81_7;
		}

		/// <summary>
		/// 一键使用
		/// </summary>
		public static MemoryStream write_81_11(Byte autoEat)
		{
			MemoryStream memoryStream_81_11 = new MemoryStream();
			proto_util.writeUByte(memoryStream_81_11, 81);
			proto_util.writeUByte(memoryStream_81_11, 11);
			proto_util.writeUByte(memoryStream_81_11, autoEat);
			return memoryStream_81_11;
		}

		/// <summary>
		/// 检测金币获得
		/// </summary>
		public static MemoryStream write_81_12()
		{
			MemoryStream memoryStream_81_12 = new MemoryStream();
			proto_util.writeUByte(memoryStream_81_12, 81);
			proto_util.writeUByte(memoryStream_81_12, 12);
			return memoryStream_81_12;
		}

		/// <summary>
		/// 物品一次性交换
		/// </summary>
		public static MemoryStream write_81_14(Byte reposA, UInt32 ida, Byte reposB, UInt32 idb)
		{
			MemoryStream memoryStream_81_14 = new MemoryStream();
			proto_util.writeUByte(memoryStream_81_14, 81);
			proto_util.writeUByte(memoryStream_81_14, 14);
			// The layout matches write_81_4 exactly. Only the sub-command 14 in the header
			// separates the two requests.
			proto_util.writeUByte(memoryStream_81_14, reposA);
			proto_util.writeUInt(memoryStream_81_14, ida);
			proto_util.writeUByte(memoryStream_81_14, reposB);
			proto_util.writeUInt(memoryStream_81_14, idb);
			return memoryStream_81_14;
		}

		/// <summary>
		/// 使用道具BUFF
		/// </summary>
		public static MemoryStream write_81_15(Byte repos, UInt32 id, List<UInt32> list)
		{
			MemoryStream memoryStream_81_15 = new MemoryStream();
			proto_util.writeUByte(memoryStream_81_15, 81);
			proto_util.writeUByte(memoryStream_81_15, 15);
			proto_util.writeUByte(memoryStream_81_15, repos);
			proto_util.writeUInt(memoryStream_81_15, id);
			// The list is written last, after the fixed repos and id fields. How its count and
			// elements are encoded is decided by writeLoopUInt.
			proto_util.writeLoopUInt(memoryStream_81_15, list);
			return memoryStream_81_15;
		}

		/// <summary>
		/// 获取物品详情 发送装备详情
		/// </summary>
		public static MemoryStream write_81_16(Byte repos, UInt32 id)
		{
			MemoryStream memoryStream_81_16 = new MemoryStream();
			proto_util.writeUByte(memoryStream_81_16, 81);
			proto_util.writeUByte(memoryStream_81_16, 16);
			// repos and id are sent in the same form as the leading fields of write_81_5.
			proto_util.writeUByte(memoryStream_81_16, repos);
			proto_util.writeUInt(memoryStream_81_16, id);
			return memoryStream_81_16;
		}


	}
}
