using System.IO;

namespace Proto
{
	/// <summary>
	/// Module 1 (login) requests: the header is 1 then the request number.
	/// </summary>
	public class Module_1
	{
		/// <summary>
		/// 心跳: no body; the server answers 1_0 at once, which gives the delay.
		/// </summary>
		public static MemoryStream write_1_0()
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 1);
			proto_util.writeUByte(_ms_, 0);
			return _ms_;
		}
		/// <summary>
		/// 账号登录
		/// accName: the account name, serverId: the chosen server, authType/key: the test-mode
		/// key from SetCommonAuthInfo (0 and empty when none).
		/// </summary>
		public static MemoryStream write_1_1(string accName, uint serverId, byte authType, string key)
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 1);
			proto_util.writeUByte(_ms_, 1);
			proto_util.writeString(_ms_, accName);
			proto_util.writeUInt(_ms_, serverId);
			proto_util.writeUByte(_ms_, authType);
			proto_util.writeString(_ms_, key);
			return _ms_;
		}
		/// <summary>
		/// 创建角色
		/// The name goes first, so a server script can answer by name.
		/// </summary>
		public static MemoryStream write_1_2(string name, byte job, byte sex, uint hat, uint hair, uint hairColor, uint face, uint head, string regCode)
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 1);
			proto_util.writeUByte(_ms_, 2);
			proto_util.writeString(_ms_, name);
			proto_util.writeUByte(_ms_, job);
			proto_util.writeUByte(_ms_, sex);
			proto_util.writeUInt(_ms_, hat);
			proto_util.writeUInt(_ms_, hair);
			proto_util.writeUInt(_ms_, hairColor);
			proto_util.writeUInt(_ms_, face);
			proto_util.writeUInt(_ms_, head);
			proto_util.writeString(_ms_, regCode);
			return _ms_;
		}
		/// <summary>
		/// 选择角色进入游戏
		/// </summary>
		public static MemoryStream write_1_3(uint roleId)
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 1);
			proto_util.writeUByte(_ms_, 3);
			proto_util.writeUInt(_ms_, roleId);
			return _ms_;
		}
		/// <summary>
		/// 删除角色
		/// </summary>
		public static MemoryStream write_1_4(uint roleId)
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 1);
			proto_util.writeUByte(_ms_, 4);
			proto_util.writeUInt(_ms_, roleId);
			return _ms_;
		}
	}
}
