/*
 * Builds group 111 request packets, each a new MemoryStream with the byte 111, the command number
 * and any arguments in order. Most commands carry no payload; command 8 carries three values and
 * command 10 carries one byte.
 */
using System.IO;

namespace Proto
{
	public class Module_111
	{
		/// <summary>
		/// 请求地狱信息
		/// 
		/// </summary>
		public static MemoryStream write_111_1()
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 111);
			proto_util.writeUByte(_ms_, 1);
			return _ms_;
		}
		/// <summary>
		/// 一键重置屠魔
		/// 
		/// </summary>
		public static MemoryStream write_111_2()
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 111);
			proto_util.writeUByte(_ms_, 2);
			return _ms_;
		}
		/// <summary>
		/// 请求一键重生
		/// 
		/// </summary>
		public static MemoryStream write_111_3()
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 111);
			proto_util.writeUByte(_ms_, 3);
			return _ms_;
		}
		/// <summary>
		/// 查看地狱面板
		/// </summary>
		public static MemoryStream write_111_4()
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 111);
			proto_util.writeUByte(_ms_, 4);
			return _ms_;
		}
		/// <summary>
		/// 打开商店
		/// </summary>
		public static MemoryStream write_111_5()
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 111);
			proto_util.writeUByte(_ms_, 5);
			return _ms_;
		}
		/// <summary>
		/// 起死回生
		/// result:0.完全恢复 1.半血恢复
		/// hp:血量
		/// 
		/// </summary>
		public static MemoryStream write_111_8(byte result, ulong hp, uint mp)
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 111);
			proto_util.writeUByte(_ms_, 8);
			// The fields go result byte, ulong hp, then uint mp. write_111_8(1, 500, 20) yields
			// 111, 8, 1, then 500 as a ulong and 20 as a uint. The hp and mp values are not
			// checked against result.
			proto_util.writeUByte(_ms_, result);
			proto_util.writeULong(_ms_, hp);
			proto_util.writeUInt(_ms_, mp);
			return _ms_;
		}
		/// <summary>
		/// 打开奈欧比小屋
		/// 
		/// </summary>
		public static MemoryStream write_111_9()
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 111);
			proto_util.writeUByte(_ms_, 9);
			return _ms_;
		}
		/// <summary>
		/// 使用魔法棒
		/// 
		/// </summary>
		public static MemoryStream write_111_10(byte id)
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 111);
			proto_util.writeUByte(_ms_, 10);
			// A single byte id follows the header, with no range check.
			proto_util.writeUByte(_ms_, id);
			return _ms_;
		}
	}
}
