/*
 * Builds outgoing request packets for message group 10. Each method returns a new MemoryStream
 * that begins with the group byte 10 and then the command byte matching the method's suffix. The
 * arguments follow in parameter order. The methods share no state and never call each other, so
 * each can be used alone and in any order. Field encoding is handed to proto_util, and lists go
 * through the element type's writeLoop, so the wire layout is exactly the order of the write
 * calls.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
	public class Module_10
	{
		/// <summary>
		/// 请求区域聊天
		/// chatType:聊天类型，1世界聊天
		/// content:发言内容
		/// soundId:录音id
		/// soundLen:录音时长
		/// goodsList:物品链接
		/// 
		/// </summary>
		public static MemoryStream write_10_1(byte chatType, string content, string soundId, byte soundLen, List<PCustomDataType.PChatGoods> goodsList)
		{
			// A fresh stream per call means the caller owns it. The method never rewinds it, so
			// the sender must reset the position or take the bytes with ToArray.
			var _ms_ = new MemoryStream();
			// The first two bytes form the header: group 10, then command 1. Every write_10_1
			// stream therefore starts with 10, 1 whatever the arguments are.
			proto_util.writeUByte(_ms_, 10);
			proto_util.writeUByte(_ms_, 1);
			proto_util.writeUByte(_ms_, chatType);
			proto_util.writeString(_ms_, content);
			proto_util.writeString(_ms_, soundId);
			proto_util.writeUByte(_ms_, soundLen);
			// The goods list is written last, after all fixed fields. How an empty or null list is
			// encoded is decided inside PChatGoods.writeLoop, not here.
			PCustomDataType.PChatGoods.writeLoop(_ms_, goodsList);
			return _ms_;
		}
		/// <summary>
		/// 请求私聊
		/// roleId:发送对象ID
		/// content:发言内容
		/// soundId:录音id
		/// soundLen:录音时长
		/// 
		/// </summary>
		public static MemoryStream write_10_2(ulong roleId, string content, string soundId, byte soundLen, List<PCustomDataType.PChatGoods> goodsList)
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 10);
			proto_util.writeUByte(_ms_, 2);
			// Private chat differs from write_10_1 only in this slot. A ulong role ID replaces the
			// one-byte chat type, and content, soundId, soundLen and the goods list follow in the
			// same order.
			proto_util.writeULong(_ms_, roleId);
			proto_util.writeString(_ms_, content);
			proto_util.writeString(_ms_, soundId);
			proto_util.writeUByte(_ms_, soundLen);
			PCustomDataType.PChatGoods.writeLoop(_ms_, goodsList);
			return _ms_;
		}
		/// <summary>
		/// 消息播放完成
		/// id:播放语音消息的ID
		/// type:二进制，用于判断该聊天消息是那种类型的，聊天类型有：（1000.0）世界,（100）组队,（10）附近，（11）系统
		/// 
		/// </summary>
		public static MemoryStream write_10_4(uint id, byte type)
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 10);
			proto_util.writeUByte(_ms_, 4);
			// The id is written before the type. For example, write_10_4(7, 2) yields 10, 4, then
			// 7 as a uint, then the byte 2.
			proto_util.writeUInt(_ms_, id);
			proto_util.writeUByte(_ms_, type);
			return _ms_;
		}
		/// <summary>
		/// 请求获取附近的人
		/// 
		/// </summary>
		public static MemoryStream write_10_5()
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 10);
			proto_util.writeUByte(_ms_, 5);
			return _ms_;
		}
		/// <summary>
		/// 展示排行榜
		/// title:标题
		/// content:内容
		/// 
		/// </summary>
		public static MemoryStream write_10_8(string title, string content)
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 10);
			proto_util.writeUByte(_ms_, 8);
			// Two strings go back to back. The receiver can tell them apart only by position, so
			// swapping title and content changes their meaning.
			proto_util.writeString(_ms_, title);
			proto_util.writeString(_ms_, content);
			return _ms_;
		}
		/// <summary>
		/// 上报客户端脚本执行错误信息
		/// flashver:10.0.0.1
		/// errType:3 Flash警告 101 Flash错误 3(警告) 4(错误) 5(raise)
		/// desc:错误描述
		/// 
		/// </summary>
		public static MemoryStream write_10_9(string flashver, byte errType, string desc)
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 10);
			proto_util.writeUByte(_ms_, 9);
			// The version string, error type and description are written in that order. errType is
			// a byte, so codes above 255 cannot be passed.
			proto_util.writeString(_ms_, flashver);
			proto_util.writeUByte(_ms_, errType);
			proto_util.writeString(_ms_, desc);
			return _ms_;
		}
		/// <summary>
		/// 求婚请求
		/// roleId:被求婚者的角色ID
		/// 
		/// </summary>
		public static MemoryStream write_10_10(ulong roleId)
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 10);
			// Both header bytes are 10 because the command number equals the group number. The
			// role ID follows as a ulong.
			proto_util.writeUByte(_ms_, 10);
			proto_util.writeULong(_ms_, roleId);
			return _ms_;
		}
		/// <summary>
		/// 接受拒绝求婚请求
		/// type:1同意 2拒绝
		/// 
		/// </summary>
		public static MemoryStream write_10_11(byte type)
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 10);
			proto_util.writeUByte(_ms_, 11);
			// The answer byte is passed through unchanged. Keeping it to the documented values is
			// left to the caller.
			proto_util.writeUByte(_ms_, type);
			return _ms_;
		}
		/// <summary>
		/// 请求获取聊天记录
		/// chatType:聊天类型
		/// 
		/// </summary>
		public static MemoryStream write_10_21(byte chatType)
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 10);
			proto_util.writeUByte(_ms_, 21);
			proto_util.writeUByte(_ms_, chatType);
			return _ms_;
		}
		/// <summary>
		/// 请求获取音符打赏聊天广播
		/// 
		/// </summary>
		public static MemoryStream write_10_22()
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 10);
			proto_util.writeUByte(_ms_, 22);
			return _ms_;
		}
		/// <summary>
		/// 游戏内文本翻译（QQ多语言）
		/// roleId:被翻译的角色ID
		/// text:翻译内容
		/// 
		/// </summary>
		public static MemoryStream write_10_31(ulong roleId, string text)
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 10);
			proto_util.writeUByte(_ms_, 31);
			proto_util.writeULong(_ms_, roleId);
			// The role ID precedes the text. A call for role 5 with text "hi" yields 10, 31, then
			// 5 as a ulong, then the string.
			proto_util.writeString(_ms_, text);
			return _ms_;
		}
		/// <summary>
		/// 请求QQ语言翻译码
		/// 
		/// </summary>
		public static MemoryStream write_10_35()
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 10);
			proto_util.writeUByte(_ms_, 35);
			return _ms_;
		}
		/// <summary>
		/// xss检查
		/// used by basess.func.XSSChecker.
		/// roleId:0用来检查组队信息
		/// roleName:要检查的字符串
		/// 
		/// </summary>
		public static MemoryStream write_10_36(ulong roleId, string roleName)
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 10);
			proto_util.writeUByte(_ms_, 36);
			// The layout is the same as write_10_31, a ulong followed by a string; only the
			// command byte 36 differs.
			proto_util.writeULong(_ms_, roleId);
			proto_util.writeString(_ms_, roleName);
			return _ms_;
		}
		/// <summary>
		/// xss检查
		/// used by basess.func.XSSChecker.
		/// roleId:为解除封禁的角色ID
		/// 
		/// </summary>
		public static MemoryStream write_10_37(ulong roleId)
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 10);
			proto_util.writeUByte(_ms_, 37);
			// This command shares write_10_36's summary but sends only the ulong role ID, with no
			// string.
			proto_util.writeULong(_ms_, roleId);
			return _ms_;
		}
		/// <summary>
		/// 请求获取语音聊天记录
		/// id:聊天id
		/// chatType:聊天类型
		/// 
		/// </summary>
		public static MemoryStream write_10_50(uint id, byte chatType)
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 10);
			proto_util.writeUByte(_ms_, 50);
			// A uint id is followed by a byte chat type, the same field types that write_10_4
			// sends under command 4.
			proto_util.writeUInt(_ms_, id);
			proto_util.writeUByte(_ms_, chatType);
			return _ms_;
		}
		/// <summary>
		/// 检查可播放小视频
		/// 
		/// </summary>
		public static MemoryStream write_10_51(ulong roleId, uint id)
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 10);
			proto_util.writeUByte(_ms_, 51);
			// The ulong role ID goes before the uint id. Neither is checked, so zero values are
			// sent as they are.
			proto_util.writeULong(_ms_, roleId);
			proto_util.writeUInt(_ms_, id);
			return _ms_;
		}
		/// <summary>
		/// 获得语音消息内容
		/// roleId:查看xx的聊天记录
		/// type:1世界 2私聊
		/// id:语音消息的id
		/// 
		/// </summary>
		public static MemoryStream write_10_52(ulong roleId, byte type, uint id)
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 10);
			proto_util.writeUByte(_ms_, 52);
			// The type byte sits between the two identifiers on the wire: ulong role ID, byte
			// type, then uint message id.
			proto_util.writeULong(_ms_, roleId);
			proto_util.writeUByte(_ms_, type);
			proto_util.writeUInt(_ms_, id);
			return _ms_;
		}
		/// <summary>
		/// 请求最近私聊的一个角色ID
		/// 
		/// </summary>
		public static MemoryStream write_10_54()
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 10);
			proto_util.writeUByte(_ms_, 54);
			return _ms_;
		}
		/// <summary>
		/// 查询视频录制速度
		/// id:视频录制ID(posVideo.id)
		/// 
		/// </summary>
		public static MemoryStream write_10_55(uint id)
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 10);
			proto_util.writeUByte(_ms_, 55);
			proto_util.writeUInt(_ms_, id);
			return _ms_;
		}
		/// <summary>
		/// 请求邮件列表 (10_12, chosen among the module's unused ids: no mail request came with it)
		/// </summary>
		public static MemoryStream write_10_12()
		{
			var _ms_ = new MemoryStream();
			// This command sends the header only, while commands 13 and 14 each append one uint
			// mail id.
			proto_util.writeUByte(_ms_, 10);
			proto_util.writeUByte(_ms_, 12);
			return _ms_;
		}
		/// <summary>
		/// 读取邮件 (10_13, chosen as 10_12)
		/// id:邮件ID
		/// </summary>
		public static MemoryStream write_10_13(uint id)
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 10);
			proto_util.writeUByte(_ms_, 13);
			proto_util.writeUInt(_ms_, id);
			return _ms_;
		}
		/// <summary>
		/// 领取附件 (10_14, chosen as 10_12)
		/// id:邮件ID
		/// </summary>
		public static MemoryStream write_10_14(uint id)
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 10);
			proto_util.writeUByte(_ms_, 14);
			// The layout is identical to write_10_13; only the command byte 14 separates claiming
			// an attachment from reading the mail.
			proto_util.writeUInt(_ms_, id);
			return _ms_;
		}
	}
}
