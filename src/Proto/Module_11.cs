/*
 * Builds group 11 request packets. Each method returns a new MemoryStream holding the byte 11, the
 * command number, then its arguments in order.
 */
using System.IO;

namespace Proto
{
	public class Module_11
	{
		/// <summary>
		/// 请求自身属性
		/// 
		/// </summary>
		public static MemoryStream write_11_1()
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 11);
			proto_util.writeUByte(_ms_, 1);
			return _ms_;
		}
		/// <summary>
		/// 更改自身数据
		/// </summary>
		public static MemoryStream write_11_2(uint key,uint value)
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 11);
			proto_util.writeUByte(_ms_, 2);
			// The key is written before the value, both as uint. write_11_2(3, 50) yields 11, 2,
			// then 3, then 50. Which keys are meaningful is not checked here.
			proto_util.writeUInt(_ms_, key);
			proto_util.writeUInt(_ms_, value);
			return _ms_;
		}
		/// <summary>
		/// 更换头像
		/// </summary>
		public static MemoryStream write_11_4(string icon)
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 11);
			proto_util.writeUByte(_ms_, 4);
			proto_util.writeString(_ms_, icon);
			return _ms_;
		}
		/// <summary>
		/// 请求名人堂
		/// 
		/// </summary>
		public static MemoryStream write_11_5()
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 11);
			proto_util.writeUByte(_ms_, 5);
			return _ms_;
		}
		/// <summary>
		/// 设置自定义头像
		/// customIconId:自定义头像对应的表id
		/// 
		/// </summary>
		public static MemoryStream write_11_6(ushort customIconId)
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 11);
			proto_util.writeUByte(_ms_, 6);
			// The custom icon is sent as a ushort table id, unlike the string icon sent by
			// write_11_4.
			proto_util.writeUShort(_ms_, customIconId);
			return _ms_;
		}
	}
}
