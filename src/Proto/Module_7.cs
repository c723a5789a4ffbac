using System.IO;

namespace Proto
{
	/// <summary>
	/// Friend requests: the module byte (always 7 in this class), the request byte, then the fields.
	/// </summary>
	public class Module_7
	{
		/// <summary>
		/// 好友列表与黑名单
		/// </summary>
		public static MemoryStream write_7_1()
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 7);
			proto_util.writeUByte(_ms_, 1);
			return _ms_;
		}
		/// <summary>
		/// 申请加好友
		/// roleId:对方角色ID
		/// </summary>
		public static MemoryStream write_7_2(ulong roleId)
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 7);
			proto_util.writeUByte(_ms_, 2);
			proto_util.writeULong(_ms_, roleId);
			return _ms_;
		}
		/// <summary>
		/// 回复好友申请
		/// roleId:申请者角色ID
		/// agree:是否同意
		/// </summary>
		public static MemoryStream write_7_3(ulong roleId, bool agree)
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 7);
			proto_util.writeUByte(_ms_, 3);
			proto_util.writeULong(_ms_, roleId);
			proto_util.writeBool(_ms_, agree);
			return _ms_;
		}
		/// <summary>
		/// 删除好友
		/// roleId:好友角色ID
		/// </summary>
		public static MemoryStream write_7_4(ulong roleId)
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 7);
			proto_util.writeUByte(_ms_, 4);
			proto_util.writeULong(_ms_, roleId);
			return _ms_;
		}
		/// <summary>
		/// 按名字查找玩家
		/// name:名字
		/// </summary>
		public static MemoryStream write_7_5(string name)
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 7);
			proto_util.writeUByte(_ms_, 5);
			proto_util.writeString(_ms_, name);
			return _ms_;
		}
		/// <summary>
		/// 附近的人
		/// </summary>
		public static MemoryStream write_7_6()
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 7);
			proto_util.writeUByte(_ms_, 6);
			return _ms_;
		}
		/// <summary>
		/// 好友申请列表
		/// </summary>
		public static MemoryStream write_7_7()
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 7);
			proto_util.writeUByte(_ms_, 7);
			return _ms_;
		}
		/// <summary>
		/// 仇人列表
		/// </summary>
		public static MemoryStream write_7_8()
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 7);
			proto_util.writeUByte(_ms_, 8);
			return _ms_;
		}
		/// <summary>
		/// 删除仇人
		/// roleId:仇人角色ID
		/// </summary>
		public static MemoryStream write_7_9(ulong roleId)
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 7);
			proto_util.writeUByte(_ms_, 9);
			proto_util.writeULong(_ms_, roleId);
			return _ms_;
		}
		/// <summary>
		/// 领取(1)或赠送(2)精力
		/// roleId:好友角色ID, 0为全部
		/// type:1领取 2赠送
		/// </summary>
		public static MemoryStream write_7_24(ulong roleId, byte type)
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 7);
			proto_util.writeUByte(_ms_, 24);
			proto_util.writeULong(_ms_, roleId);
			proto_util.writeUByte(_ms_, type);
			return _ms_;
		}
	}
}
