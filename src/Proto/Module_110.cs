/*
 * Builds request packets for group 110. Each is a new MemoryStream that starts with the byte 110
 * and the command number and carries the arguments in parameter order. Payloads come in three
 * shapes: plain numbers, uint lists written by proto_util.writeLoopUInt, and key-value lists
 * written by PKeyValue.writeLoop. Wherever a command takes an id plus a list, the id always comes
 * first, so the fixed part precedes the repeating part. The methods are independent and share no
 * state.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
	public class Module_110
	{
		/// <summary>
		/// 请求灵舍数据
		/// 
		/// </summary>
		public static MemoryStream write_110_1()
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 110);
			proto_util.writeUByte(_ms_, 1);
			return _ms_;
		}
		/// <summary>
		/// 灵识轮回
		/// qlty:2：精英，3:挚宝
		/// 
		/// </summary>
		public static MemoryStream write_110_2(byte qlty)
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 110);
			proto_util.writeUByte(_ms_, 2);
			// The quality is a single byte, sent without a range check.
			proto_util.writeUByte(_ms_, qlty);
			return _ms_;
		}
		/// <summary>
		/// 灵精活力
		/// keys:29:精华 101:经验
		/// 
		/// </summary>
		public static MemoryStream write_110_3(uint id, List<PCustomDataType.PKeyValue> list)
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 110);
			proto_util.writeUByte(_ms_, 3);
			// The uint id precedes the key-value list. write_110_3(8, list) emits 110, 3, 8, then
			// the entries of list via PKeyValue.writeLoop.
			proto_util.writeUInt(_ms_, id);
			PCustomDataType.PKeyValue.writeLoop(_ms_, list);
			return _ms_;
		}
		/// <summary>
		/// 灵宠炼化
		/// eatList:炼化材料id
		/// 
		/// </summary>
		public static MemoryStream write_110_4(uint id, List<uint> eatList)
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 110);
			proto_util.writeUByte(_ms_, 4);
			proto_util.writeUInt(_ms_, id);
			// The material ids follow the target id as a uint list. Empty or null lists are
			// handled inside writeLoopUInt.
			proto_util.writeLoopUInt(_ms_, eatList);
			return _ms_;
		}
		/// <summary>
		/// 灵宠一键炼化
		/// 
		/// </summary>
		public static MemoryStream write_110_5(uint id)
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 110);
			proto_util.writeUByte(_ms_, 5);
			// Unlike command 4, the one-click variant sends only the target id, with no material
			// list.
			proto_util.writeUInt(_ms_, id);
			return _ms_;
		}
		/// <summary>
		/// 灵宠培养
		/// </summary>
		public static MemoryStream write_110_7(uint id, byte opt, byte pos)
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 110);
			proto_util.writeUByte(_ms_, 7);
			proto_util.writeUInt(_ms_, id);
			// After the uint id come two separate bytes, opt then pos, in that order.
			proto_util.writeUByte(_ms_, opt);
			proto_util.writeUByte(_ms_, pos);
			return _ms_;
		}
		/// <summary>
		/// 灵宠助战
		/// elfId::0：移除上场
		/// 
		/// </summary>
		public static MemoryStream write_110_8(ushort elfId)
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 110);
			proto_util.writeUByte(_ms_, 8);
			// Here elfId is a ushort, while commands 10, 11 and 15 send elf ids as uint. Ids above
			// 65535 therefore cannot go through this command.
			proto_util.writeUShort(_ms_, elfId);
			return _ms_;
		}
		/// <summary>
		/// 灵宠寄养
		/// 
		/// </summary>
		public static MemoryStream write_110_10(uint elfId, uint goodsId)
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 110);
			proto_util.writeUByte(_ms_, 10);
			// The elf id is written before the goods id, both as uint.
			proto_util.writeUInt(_ms_, elfId);
			proto_util.writeUInt(_ms_, goodsId);
			return _ms_;
		}
		/// <summary>
		/// 灵宠放生
		/// 
		/// </summary>
		public static MemoryStream write_110_11(uint elfId, byte pos)
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 110);
			proto_util.writeUByte(_ms_, 11);
			proto_util.writeUInt(_ms_, elfId);
			proto_util.writeUByte(_ms_, pos);
			return _ms_;
		}
		/// <summary>
		/// 灵宠助战锁定
		/// 
		/// </summary>
		public static MemoryStream write_110_12(List<uint> elfList)
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 110);
			proto_util.writeUByte(_ms_, 12);
			// The whole payload is the uint list; nothing else follows the header.
			proto_util.writeLoopUInt(_ms_, elfList);
			return _ms_;
		}
		/// <summary>
		/// 灵宠助战替换锁定
		/// 
		/// </summary>
		public static MemoryStream write_110_13(List<PCustomDataType.PKeyValue> elfList)
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 110);
			proto_util.writeUByte(_ms_, 13);
			// The payload is only the key-value list, unlike command 16, which puts a uint id in
			// front.
			PCustomDataType.PKeyValue.writeLoop(_ms_, elfList);
			return _ms_;
		}
		/// <summary>
		/// 打开灵宠助战解锁面板
		/// 
		/// </summary>
		public static MemoryStream write_110_14()
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 110);
			proto_util.writeUByte(_ms_, 14);
			return _ms_;
		}
		/// <summary>
		/// 请求开放格子
		/// 
		/// </summary>
		public static MemoryStream write_110_15(uint elfId)
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 110);
			proto_util.writeUByte(_ms_, 15);
			proto_util.writeUInt(_ms_, elfId);
			return _ms_;
		}
		/// <summary>
		/// 灵宠助战配置阵容
		/// 
		/// </summary>
		public static MemoryStream write_110_16(uint id,List<PCustomDataType.PKeyValue> list)
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 110);
			proto_util.writeUByte(_ms_, 16);
			proto_util.writeUInt(_ms_, id);
			// The shape matches command 3: a uint id, then a PKeyValue list.
			PCustomDataType.PKeyValue.writeLoop(_ms_, list);
			return _ms_;
		}
		/// <summary>
		/// 请求同种助战灵宠数量
		/// list:作为助战的灵宠id
		/// 
		/// </summary>
		public static MemoryStream write_110_17(List<uint> list)
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 110);
			proto_util.writeUByte(_ms_, 17);
			// The list is written as given; duplicates are not removed here.
			proto_util.writeLoopUInt(_ms_, list);
			return _ms_;
		}
		/// <summary>
		/// 请求灵宠技能书列表
		/// 
		/// </summary>
		public static MemoryStream write_110_18()
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 110);
			proto_util.writeUByte(_ms_, 18);
			return _ms_;
		}
		/// <summary>
		/// 增加灵兽资质技能书使用次数
		/// skillId:技能id
		/// 
		/// </summary>
		public static MemoryStream write_110_19(uint skillId)
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 110);
			proto_util.writeUByte(_ms_, 19);
			// A single uint skill id follows the header 110, 19.
			proto_util.writeUInt(_ms_, skillId);
			return _ms_;
		}
		/// <summary>
		/// 重置灵兽资质技能书使用次数，免费重置
		/// 
		/// </summary>
		public static MemoryStream write_110_20()
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 110);
			proto_util.writeUByte(_ms_, 20);
			return _ms_;
		}
		/// <summary>
		/// 展示灵宠详细信息
		/// 
		/// </summary>
		public static MemoryStream write_110_21()
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 110);
			proto_util.writeUByte(_ms_, 21);
			return _ms_;
		}
		/// <summary>
		/// 请求灵兽合成数量
		/// list:将要消耗的灵兽数量列表
		/// 
		/// </summary>
		public static MemoryStream write_110_22(List<uint> list)
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 110);
			proto_util.writeUByte(_ms_, 22);
			// This uses the same uint-list encoding as commands 12 and 17.
			proto_util.writeLoopUInt(_ms_, list);
			return _ms_;
		}
		/// <summary>
		/// 一键重置技能书次数
		/// 
		/// </summary>
		public static MemoryStream write_110_23()
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 110);
			proto_util.writeUByte(_ms_, 23);
			return _ms_;
		}
		/// <summary>
		/// 一键上阵助战灵宠
		/// 
		/// </summary>
		public static MemoryStream write_110_30()
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 110);
			proto_util.writeUByte(_ms_, 30);
			return _ms_;
		}
		/// <summary>
		/// 一键放生
		/// 
		/// </summary>
		public static MemoryStream write_110_31()
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 110);
			proto_util.writeUByte(_ms_, 31);
			return _ms_;
		}
		/// <summary>
		/// 调整助战灵宠位置
		/// 
		/// </summary>
		public static MemoryStream write_110_32(byte id, List<uint> elfList)
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 110);
			proto_util.writeUByte(_ms_, 32);
			// The lineup id is a byte here, written before the elf list, whereas command 16 sends
			// its id as a uint.
			proto_util.writeUByte(_ms_, id);
			proto_util.writeLoopUInt(_ms_, elfList);
			return _ms_;
		}
		/// <summary>
		/// 请求阵容界面
		/// </summary>
		public static MemoryStream write_110_33()
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 110);
			proto_util.writeUByte(_ms_, 33);
			return _ms_;
		}
		/// <summary>
		/// 灵宠助战更换阵容
		/// 
		/// </summary>
		public static MemoryStream write_110_34(byte id)
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 110);
			proto_util.writeUByte(_ms_, 34);
			// Commands 34, 35 and 39 each send a single byte id after the header; only the command
			// byte tells them apart.
			proto_util.writeUByte(_ms_, id);
			return _ms_;
		}
		/// <summary>
		/// 灵宠助战更名
		/// 
		/// </summary>
		public static MemoryStream write_110_35(byte id)
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 110);
			proto_util.writeUByte(_ms_, 35);
			proto_util.writeUByte(_ms_, id);
			return _ms_;
		}
		/// <summary>
		/// 列表列表
		/// </summary>
		public static MemoryStream write_110_36()
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 110);
			proto_util.writeUByte(_ms_, 36);
			return _ms_;
		}
		/// <summary>
		/// 设置御灵谱
		/// </summary>
		public static MemoryStream write_110_37(ulong roleId, byte id, List<uint> elfList)
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 110);
			proto_util.writeUByte(_ms_, 37);
			// Three fields are written in order: the ulong role ID, the byte id, then the uint elf
			// list.
			proto_util.writeULong(_ms_, roleId);
			proto_util.writeUByte(_ms_, id);
			proto_util.writeLoopUInt(_ms_, elfList);
			return _ms_;
		}
		/// <summary>
		/// 请求御灵谱
		/// </summary>
		public static MemoryStream write_110_38()
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 110);
			proto_util.writeUByte(_ms_, 38);
			return _ms_;
		}
		/// <summary>
		/// 展示御灵谱
		/// </summary>
		public static MemoryStream write_110_39(byte id)
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 110);
			proto_util.writeUByte(_ms_, 39);
			proto_util.writeUByte(_ms_, id);
			return _ms_;
		}
		/// <summary>
		/// 查看可替换灵宠
		/// </summary>
		public static MemoryStream write_110_40()
		{
			var _ms_ = new MemoryStream();
			proto_util.writeUByte(_ms_, 110);
			// This command sends the header only, like commands 33, 36 and 38.
			proto_util.writeUByte(_ms_, 40);
			return _ms_;
		}
	}
}
