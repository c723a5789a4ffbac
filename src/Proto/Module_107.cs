/*
 * Builds request packets for group 107 as new MemoryStreams: the byte 107, the command byte, then
 * any arguments in order. Most commands here carry no payload; commands 1, 5 and 6 add a type, a
 * direction or a location. No state is shared between the methods.
 */
using System.IO;

namespace Proto
{
	public class Module_107
	{
		/// <summary>
		/// 请求巡航任务信息
		/// type:1.巡航 2.怪物猎人
		/// 
		/// </summary>
		public static MemoryStream write_107_1(byte type)
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 107);
			proto_util.writeUByte(_ms_, 1);
			// The type is written without validation, so any byte value reaches the receiver
			// unchanged.
			proto_util.writeUByte(_ms_, type);
			return _ms_;
		}
		/// <summary>
		/// 请求巡航状态信息
		/// 
		/// </summary>
		public static MemoryStream write_107_2()
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 107);
			proto_util.writeUByte(_ms_, 2);
			return _ms_;
		}
		/// <summary>
		/// 请求巡航计时的缓存
		/// 
		/// </summary>
		public static MemoryStream write_107_3()
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 107);
			proto_util.writeUByte(_ms_, 3);
			return _ms_;
		}
		/// <summary>
		/// 请求怪物猎人计时的缓存
		/// 
		/// </summary>
		public static MemoryStream write_107_4()
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 107);
			proto_util.writeUByte(_ms_, 4);
			return _ms_;
		}
		/// <summary>
		/// 请求巡航方向
		/// dir:1.水平巡航 2.垂直巡航
		/// 
		/// </summary>
		public static MemoryStream write_107_5(byte dir)
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 107);
			proto_util.writeUByte(_ms_, 5);
			// The direction byte gets no range check either; values other than the documented ones
			// are still sent.
			proto_util.writeUByte(_ms_, dir);
			return _ms_;
		}
		/// <summary>
		/// 请求查看阵容
		/// type:1.巡航 2.怪物猎人
		/// index:地点
		/// 
		/// </summary>
		public static MemoryStream write_107_6(byte type, ushort index)
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 107);
			proto_util.writeUByte(_ms_, 6);
			proto_util.writeUByte(_ms_, type);
			// The index is a ushort written after the type byte. For type 2 and index 300, the
			// stream holds 107, 6, 2, then 300 as a ushort.
			proto_util.writeUShort(_ms_, index);
			return _ms_;
		}
		/// <summary>
		/// 请求刷新巡航
		/// 
		/// </summary>
		public static MemoryStream write_107_7()
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 107);
			proto_util.writeUByte(_ms_, 7);
			return _ms_;
		}
		/// <summary>
		/// 请求刷新猎人
		/// 
		/// </summary>
		public static MemoryStream write_107_8()
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 107);
			proto_util.writeUByte(_ms_, 8);
			return _ms_;
		}
	}
}
