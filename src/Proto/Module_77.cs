/*
 * Builds the request messages for module 77, with one static method per sub-command. Each method
 * creates a new MemoryStream and writes the module number 77 and then its own sub-command number
 * through proto_util. It then appends its arguments in parameter order, using the writer that
 * matches each argument's type, and returns the stream. The class keeps no fields, so calls share
 * no state, can come in any order, and each returned stream belongs only to the caller.
 */
using System;
using System.IO;
namespace Proto{
	/**
	 * 联盟模块
	 **/
	public class Module_77{
		/// <summary>
		/// The constructor is empty, and every builder is static, so callers use
		/// Module_77.write_77_n directly without creating an instance.
		/// </summary>
		public Module_77()
		{
		}

		/// <summary>
		/// 请求单个展示
		/// </summary>
		public static MemoryStream write_77_1(UInt64 roleId)
		{
			// A new stream is created on every call, so two requests never share a buffer. The
			// method keeps no reference to the stream after returning it, so sending and disposing
			// of it is left to the caller.
			MemoryStream memoryStream_77_1 = new MemoryStream();
			// Every builder writes the module number first and its sub-command second. The pair
			// (77, n) therefore identifies which payload layout follows, and a wrong number here
			// makes the payload read as a different message.
			proto_util.writeUByte(memoryStream_77_1, 77);
			proto_util.writeUByte(memoryStream_77_1, 1);
			// roleId goes through the 64-bit writer to match its UInt64 type. No range or zero
			// check is done, so 0 is sent unchanged.
			proto_util.writeULong(memoryStream_77_1, roleId);
			return memoryStream_77_1;
		}

		/// <summary>
		/// 批量请求联盟列表
		/// </summary>
		public static MemoryStream write_77_2(Byte type, Boolean isForce)
		{
			MemoryStream memoryStream_77_2 = new MemoryStream();
			proto_util.writeUByte(memoryStream_77_2, 77);
			proto_util.writeUByte(memoryStream_77_2, 2);
			// The payload is the type byte followed by the flag, and that order is part of the
			// layout. For example, write_77_2(2, true) produces 77, 2, 2, true, and swapping these
			// two lines would change the message.
			proto_util.writeUByte(memoryStream_77_2, type);
			proto_util.writeBool(memoryStream_77_2, isForce);
			return memoryStream_77_2;
		}

		/// <summary>
		/// 快速加入
		/// </summary>
		public static MemoryStream write_77_3(Byte type, UInt64 roleId, Boolean isAgree)
		{
			MemoryStream memoryStream_77_3 = new MemoryStream();
			proto_util.writeUByte(memoryStream_77_3, 77);
			proto_util.writeUByte(memoryStream_77_3, 3);
			// The payload order is type, roleId, isAgree. For example, write_77_3(1, 42, false)
			// writes 77, 3, 1, then 42 through the 64-bit writer, then false.
			proto_util.writeUByte(memoryStream_77_3, type);
			proto_util.writeULong(memoryStream_77_3, roleId);
			proto_util.writeBool(memoryStream_77_3, isAgree);
			return memoryStream_77_3;
		}

		/// <summary>
		/// 获取个人联盟状态
		/// </summary>
		public static MemoryStream write_77_6()
		{
			MemoryStream memoryStream_77_6 = new MemoryStream();
			// A builder with no parameters, like this one, sends only the two header values. The
			// sub-command number alone tells the request apart.
			proto_util.writeUByte(memoryStream_77_6, 77);
			proto_util.writeUByte(memoryStream_77_6, 6);
			return memoryStream_77_6;
		}

		/// <summary>
		/// 设置过滤等级
		/// </summary>
		public static MemoryStream write_77_8(Byte type)
		{
			MemoryStream memoryStream_77_8 = new MemoryStream();
			proto_util.writeUByte(memoryStream_77_8, 77);
			proto_util.writeUByte(memoryStream_77_8, 8);
			// type is a Byte, so any value from 0 to 255 is written as given. Nothing here checks
			// it against a set of allowed levels.
			proto_util.writeUByte(memoryStream_77_8, type);
			return memoryStream_77_8;
		}

		/// <summary>
		/// 联盟信息页面
		/// </summary>
		public static MemoryStream write_77_9(Byte level)
		{
			MemoryStream memoryStream_77_9 = new MemoryStream();
			proto_util.writeUByte(memoryStream_77_9, 77);
			proto_util.writeUByte(memoryStream_77_9, 9);
			// level is written unchanged through writeUByte. A caller holding an int must make
			// sure it fits in 0–255 before narrowing it to Byte.
			proto_util.writeUByte(memoryStream_77_9, level);
			return memoryStream_77_9;
		}

		/// <summary>
		/// 进入联盟战地图
		/// </summary>
		public static MemoryStream write_77_10()
		{
			MemoryStream memoryStream_77_10 = new MemoryStream();
			proto_util.writeUByte(memoryStream_77_10, 77);
			proto_util.writeUByte(memoryStream_77_10, 10);
			return memoryStream_77_10;
		}

		/// <summary>
		/// 查看联盟互动信息
		/// </summary>
		public static MemoryStream write_77_11()
		{
			MemoryStream memoryStream_77_11 = new MemoryStream();
			// Sub-commands 10, 11 and 12 are all header-only. They differ only in the second
			// header value, so copying one of these methods without changing that number would
			// duplicate a different request.
			proto_util.writeUByte(memoryStream_77_11, 77);
			proto_util.writeUByte(memoryStream_77_11, 11);
			return memoryStream_77_11;
		}

		/// <summary>
		/// 联盟雇佣
		/// </summary>
		public static MemoryStream write_77_12()
		{
			MemoryStream memoryStream_77_12 = new MemoryStream();
			proto_util.writeUByte(memoryStream_77_12, 77);
			proto_util.writeUByte(memoryStream_77_12, 12);
			return memoryStream_77_12;
		}

		/// <summary>
		/// 取消雇佣
		/// </summary>
		public static MemoryStream write_77_13(Byte id)
		{
			MemoryStream memoryStream_77_13 = new MemoryStream();
			proto_util.writeUByte(memoryStream_77_13, 77);
			proto_util.writeUByte(memoryStream_77_13, 13);
			// Here id is a single Byte, while write_77_19 sends its id as a 32-bit value. Ids for
			// these two requests are not interchangeable in width.
			proto_util.writeUByte(memoryStream_77_13, id);
			return memoryStream_77_13;
		}

		/// <summary>
		/// 雇佣历史记录
		/// </summary>
		public static MemoryStream write_77_14()
		{
			MemoryStream memoryStream_77_14 = new MemoryStream();
			proto_util.writeUByte(memoryStream_77_14, 77);
			proto_util.writeUByte(memoryStream_77_14, 14);
			return memoryStream_77_14;
		}

		/// <summary>
		/// 联盟答题
		/// </summary>
		public static MemoryStream write_77_15(Byte answer)
		{
			MemoryStream memoryStream_77_15 = new MemoryStream();
			proto_util.writeUByte(memoryStream_77_15, 77);
			proto_util.writeUByte(memoryStream_77_15, 15);
			// The answer byte is the whole payload. The request is the header 77, 15 followed by
			// that one value.
			proto_util.writeUByte(memoryStream_77_15, answer);
			return memoryStream_77_15;
		}

		/// <summary>
		/// 联盟答题信息
		/// </summary>
		public static MemoryStream write_77_17()
		{
			MemoryStream memoryStream_77_17 = new MemoryStream();
			proto_util.writeUByte(memoryStream_77_17, 77);
			proto_util.writeUByte(memoryStream_77_17, 17);
			return memoryStream_77_17;
		}

		/// <summary>
		/// 联盟红包信息
		/// </summary>
		public static MemoryStream write_77_18()
		{
			MemoryStream memoryStream_77_18 = new MemoryStream();
			proto_util.writeUByte(memoryStream_77_18, 77);
			proto_util.writeUByte(memoryStream_77_18, 18);
			return memoryStream_77_18;
		}

		/// <summary>
		/// 进入城城战
		/// </summary>
		public static MemoryStream write_77_19(UInt32 id)
		{
			MemoryStream memoryStream_77_19 = new MemoryStream();
			proto_util.writeUByte(memoryStream_77_19, 77);
			proto_util.writeUByte(memoryStream_77_19, 19);
			// id goes through writeUInt because it is a UInt32, which gives this message a wider
			// payload than the byte-sized fields in the other builders of this class.
			proto_util.writeUInt(memoryStream_77_19, id);
			return memoryStream_77_19;
		}

		/// <summary>
		/// 联盟邀请
		/// </summary>
		public static MemoryStream write_77_21(Byte progressId)
		{
			MemoryStream memoryStream_77_21 = new MemoryStream();
			proto_util.writeUByte(memoryStream_77_21, 77);
			proto_util.writeUByte(memoryStream_77_21, 21);
			proto_util.writeUByte(memoryStream_77_21, progressId);
			return memoryStream_77_21;
		}

		/// <summary>
		/// 联盟推荐
		/// </summary>
		public static MemoryStream write_77_22()
		{
			MemoryStream memoryStream_77_22 = new MemoryStream();
			proto_util.writeUByte(memoryStream_77_22, 77);
			proto_util.writeUByte(memoryStream_77_22, 22);
			return memoryStream_77_22;
		}

		/// <summary>
		/// 城城战排行详情
		/// </summary>
		public static MemoryStream write_77_23()
		{
			MemoryStream memoryStream_77_23 = new MemoryStream();
			proto_util.writeUByte(memoryStream_77_23, 77);
			proto_util.writeUByte(memoryStream_77_23, 23);
			return memoryStream_77_23;
		}

		/// <summary>
		/// 领取城城战资源
		/// </summary>
		public static MemoryStream write_77_24()
		{
			MemoryStream memoryStream_77_24 = new MemoryStream();
			proto_util.writeUByte(memoryStream_77_24, 77);
			proto_util.writeUByte(memoryStream_77_24, 24);
			return memoryStream_77_24;
		}

		/// <summary>
		/// 捐赠联盟资源
		/// </summary>
		public static MemoryStream write_77_25(Byte id, UInt32 num)
		{
			MemoryStream memoryStream_77_25 = new MemoryStream();
			proto_util.writeUByte(memoryStream_77_25, 77);
			proto_util.writeUByte(memoryStream_77_25, 25);
			// The resource id byte comes before the 32-bit amount. For example, write_77_25(3,
			// 1000) writes 77, 25, 3, 1000.
			proto_util.writeUByte(memoryStream_77_25, id);
			// num is unsigned. An int such as -1 cast unchecked to UInt32 becomes 4294967295 and
			// would be sent as that amount, so callers must reject negative values before
			// converting.
			proto_util.writeUInt(memoryStream_77_25, num);
			return memoryStream_77_25;
		}

		/// <summary>
		/// 获取城主BUFF
		/// </summary>
		public static MemoryStream write_77_26(Byte id)
		{
			MemoryStream memoryStream_77_26 = new MemoryStream();
			proto_util.writeUByte(memoryStream_77_26, 77);
			proto_util.writeUByte(memoryStream_77_26, 26);
			proto_util.writeUByte(memoryStream_77_26, id);
			return memoryStream_77_26;
		}

		/// <summary>
		/// 合并联盟
		/// </summary>
		public static MemoryStream write_77_30()
		{
			MemoryStream memoryStream_77_30 = new MemoryStream();
			proto_util.writeUByte(memoryStream_77_30, 77);
			// Sub-commands 30 through 35, and 37, send only the header. Which merge action is
			// meant is carried entirely by the sub-command number, so these numbers must not be
			// reused or swapped.
			proto_util.writeUByte(memoryStream_77_30, 30);
			return memoryStream_77_30;
		}

		/// <summary>
		/// 取消合并请求
		/// </summary>
		public static MemoryStream write_77_31()
		{
			MemoryStream memoryStream_77_31 = new MemoryStream();
			proto_util.writeUByte(memoryStream_77_31, 77);
			proto_util.writeUByte(memoryStream_77_31, 31);
			return memoryStream_77_31;
		}

		/// <summary>
		/// 获取合并列表
		/// </summary>
		public static MemoryStream write_77_32()
		{
			MemoryStream memoryStream_77_32 = new MemoryStream();
			proto_util.writeUByte(memoryStream_77_32, 77);
			proto_util.writeUByte(memoryStream_77_32, 32);
			return memoryStream_77_32;
		}

		/// <summary>
		/// 确认合并请求
		/// </summary>
		public static MemoryStream write_77_33()
		{
			MemoryStream memoryStream_77_33 = new MemoryStream();
			proto_util.writeUByte(memoryStream_77_33, 77);
			proto_util.writeUByte(memoryStream_77_33, 33);
			return memoryStream_77_33;
		}

		/// <summary>
		/// 同意合并请求
		/// </summary>
		public static MemoryStream write_77_34()
		{
			MemoryStream memoryStream_77_34 = new MemoryStream();
			proto_util.writeUByte(memoryStream_77_34, 77);
			proto_util.writeUByte(memoryStream_77_34, 34);
			return memoryStream_77_34;
		}

		/// <summary>
		/// 拒绝合并请求
		/// </summary>
		public static MemoryStream write_77_35()
		{
			MemoryStream memoryStream_77_35 = new MemoryStream();
			proto_util.writeUByte(memoryStream_77_35, 77);
			proto_util.writeUByte(memoryStream_77_35, 35);
			return memoryStream_77_35;
		}

		/// <summary>
		/// 闪电合并
		/// </summary>
		public static MemoryStream write_77_37()
		{
			MemoryStream memoryStream_77_37 = new MemoryStream();
			proto_util.writeUByte(memoryStream_77_37, 77);
			proto_util.writeUByte(memoryStream_77_37, 37);
			return memoryStream_77_37;
		}

		/// <summary>
		/// 创建联盟回复
		/// </summary>
		public static MemoryStream write_77_39(Byte reply)
		{
			MemoryStream memoryStream_77_39 = new MemoryStream();
			proto_util.writeUByte(memoryStream_77_39, 77);
			proto_util.writeUByte(memoryStream_77_39, 39);
			// reply is a single byte written after the header. Its meaning is left to the
			// receiver, and no value is filtered here.
			proto_util.writeUByte(memoryStream_77_39, reply);
			return memoryStream_77_39;
		}


	}
}
