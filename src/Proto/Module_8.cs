/*
 * Builds the request messages for module 8. Each static method creates a new MemoryStream, writes
 * 8 and its own sub-command number, appends its arguments in parameter order through the
 * proto_util writer matching each type, and returns the stream. Two builders pass whole lists to
 * the loop writers, which decide how the count and elements are laid out. Besides two constants,
 * the class holds no state, so the builders are independent and can be called in any order.
 */
using System;
using System.IO;
using System.Collections.Generic;
namespace Proto{
	/**
	 * 角色模块
	 **/
	public class Module_8{
		/// <summary>
		/// These are const fields, so their values are compiled into any code that uses them.
		/// Changing a value requires rebuilding that code as well as this file.
		/// </summary>
		public const uint DUNGEON_MYSTERIOUS_PLACE = 2125; // 8_77
		public const uint DUNGEON_MYSTERIOUS_PLACE_RANK = 2126; // 8_78
		/// <summary>
		/// Empty constructor; every builder is static.
		/// </summary>
		public Module_8()
		{
		}

		/// <summary>
		/// 登陆场景
		/// </summary>
		public static MemoryStream write_8_1()
		{
			MemoryStream memoryStream_8_1 = new MemoryStream();
			// Every builder in this class starts with the module number 8, then the sub-command
			// that its method name ends in.
			proto_util.writeUByte(memoryStream_8_1, 8);
			proto_util.writeUByte(memoryStream_8_1, 1);
			return memoryStream_8_1;
		}

		/// <summary>
		/// 角色切换地图
		/// </summary>
		public static MemoryStream write_8_2(UInt32 mapId)
		{
			MemoryStream memoryStream_8_2 = new MemoryStream();
			proto_util.writeUByte(memoryStream_8_2, 8);
			proto_util.writeUByte(memoryStream_8_2, 2);
			// mapId is sent through the 32-bit writer, and 0 is not treated specially.
			proto_util.writeUInt(memoryStream_8_2, mapId);
			return memoryStream_8_2;
		}

		/// <summary>
		/// 切换地图分组
		/// </summary>
		public static MemoryStream write_8_3(UInt32 group)
		{
			MemoryStream memoryStream_8_3 = new MemoryStream();
			proto_util.writeUByte(memoryStream_8_3, 8);
			proto_util.writeUByte(memoryStream_8_3, 3);
			// group is a 32-bit value, unlike the byte-sized selectors used in several other
			// builders.
			proto_util.writeUInt(memoryStream_8_3, group);
			return memoryStream_8_3;
		}

		/// <summary>
		/// 切换地图无目的地
		/// </summary>
		public static MemoryStream write_8_4(Boolean fixedPos, UInt32 map, UInt16 transX, UInt16 transY)
		{
			MemoryStream memoryStream_8_4 = new MemoryStream();
			proto_util.writeUByte(memoryStream_8_4, 8);
			proto_util.writeUByte(memoryStream_8_4, 4);
			// The payload order is fixedPos, map, transX, transY, and the two coordinates are
			// 16-bit, so each must fit in 0–65535. For example, write_8_4(true, 1001, 120, 45)
			// writes 8, 4, true, 1001, 120, 45.
			proto_util.writeBool(memoryStream_8_4, fixedPos);
			proto_util.writeUInt(memoryStream_8_4, map);
			proto_util.writeUShort(memoryStream_8_4, transX);
			proto_util.writeUShort(memoryStream_8_4, transY);
			return memoryStream_8_4;
		}

		/// <summary>
		/// 提升移动速度
		/// </summary>
		public static MemoryStream write_8_6()
		{
			MemoryStream memoryStream_8_6 = new MemoryStream();
			proto_util.writeUByte(memoryStream_8_6, 8);
			// Header-only request. Sub-commands 6 and 62 are both header-only, so the sub-command
			// number alone separates them.
			proto_util.writeUByte(memoryStream_8_6, 6);
			return memoryStream_8_6;
		}

		/// <summary>
		/// 角色移动到目的点
		/// </summary>
		public static MemoryStream write_8_7()
		{
			MemoryStream memoryStream_8_7 = new MemoryStream();
			proto_util.writeUByte(memoryStream_8_7, 8);
			proto_util.writeUByte(memoryStream_8_7, 7);
			return memoryStream_8_7;
		}

		/// <summary>
		/// 单个角色的信息
		/// </summary>
		public static MemoryStream write_8_9(UInt32 mapid)
		{
			MemoryStream memoryStream_8_9 = new MemoryStream();
			proto_util.writeUByte(memoryStream_8_9, 8);
			proto_util.writeUByte(memoryStream_8_9, 9);
			// This request carries a single 32-bit map id after the header.
			proto_util.writeUInt(memoryStream_8_9, mapid);
			return memoryStream_8_9;
		}

		/// <summary>
		/// 增加点券
		/// </summary>
		public static MemoryStream write_8_11()
		{
			MemoryStream memoryStream_8_11 = new MemoryStream();
			proto_util.writeUByte(memoryStream_8_11, 8);
			proto_util.writeUByte(memoryStream_8_11, 11);
			return memoryStream_8_11;
		}

		/// <summary>
		/// 玩家是否重命名
		/// </summary>
		public static MemoryStream write_8_12()
		{
			MemoryStream memoryStream_8_12 = new MemoryStream();
			proto_util.writeUByte(memoryStream_8_12, 8);
			proto_util.writeUByte(memoryStream_8_12, 12);
			return memoryStream_8_12;
		}

		/// <summary>
		/// 打开玩家地图每日奖励活动（暂时策划不需要了）比如安静矿洞
		/// </summary>
		public static MemoryStream write_8_15(UInt32 mapid, Byte times, Boolean autoDestroy)
		{
			MemoryStream memoryStream_8_15 = new MemoryStream();
			proto_util.writeUByte(memoryStream_8_15, 8);
			proto_util.writeUByte(memoryStream_8_15, 15);
			// The fields are written as mapid (32-bit), times (byte), autoDestroy (bool), in that
			// order. A times value above 255 cannot be passed because the parameter is a Byte.
			proto_util.writeUInt(memoryStream_8_15, mapid);
			proto_util.writeUByte(memoryStream_8_15, times);
			proto_util.writeBool(memoryStream_8_15, autoDestroy);
			return memoryStream_8_15;
		}

		/// <summary>
		/// 玩家消耗点券增加倍数 子功能16
		/// </summary>
		public static MemoryStream write_8_16(UInt32 mapid, Byte multiple)
		{
			MemoryStream memoryStream_8_16 = new MemoryStream();
			proto_util.writeUByte(memoryStream_8_16, 8);
			proto_util.writeUByte(memoryStream_8_16, 16);
			// mapid comes before multiple. This is the reverse of write_8_26, which puts its
			// 32-bit value first and its byte second under different names.
			proto_util.writeUInt(memoryStream_8_16, mapid);
			proto_util.writeUByte(memoryStream_8_16, multiple);
			return memoryStream_8_16;
		}

		/// <summary>
		/// 传送回城
		/// </summary>
		public static MemoryStream write_8_19(UInt32 cityid)
		{
			MemoryStream memoryStream_8_19 = new MemoryStream();
			proto_util.writeUByte(memoryStream_8_19, 8);
			proto_util.writeUByte(memoryStream_8_19, 19);
			proto_util.writeUInt(memoryStream_8_19, cityid);
			return memoryStream_8_19;
		}

		/// <summary>
		/// 角色请求在线礼包
		/// </summary>
		public static MemoryStream write_8_23()
		{
			MemoryStream memoryStream_8_23 = new MemoryStream();
			proto_util.writeUByte(memoryStream_8_23, 8);
			proto_util.writeUByte(memoryStream_8_23, 23);
			return memoryStream_8_23;
		}

		/// <summary>
		/// 玩家开通VIP 关闭广播公告
		/// </summary>
		public static MemoryStream write_8_24(Byte multiple)
		{
			MemoryStream memoryStream_8_24 = new MemoryStream();
			proto_util.writeUByte(memoryStream_8_24, 8);
			proto_util.writeUByte(memoryStream_8_24, 24);
			// multiple is a single byte and the only payload.
			proto_util.writeUByte(memoryStream_8_24, multiple);
			return memoryStream_8_24;
		}

		/// <summary>
		/// 小提示
		/// </summary>
		public static MemoryStream write_8_25(UInt32 mapid)
		{
			MemoryStream memoryStream_8_25 = new MemoryStream();
			proto_util.writeUByte(memoryStream_8_25, 8);
			proto_util.writeUByte(memoryStream_8_25, 25);
			proto_util.writeUInt(memoryStream_8_25, mapid);
			return memoryStream_8_25;
		}

		/// <summary>
		/// 协议清CD 子功能26
		/// </summary>
		public static MemoryStream write_8_26(UInt32 groupid, Byte type)
		{
			MemoryStream memoryStream_8_26 = new MemoryStream();
			proto_util.writeUByte(memoryStream_8_26, 8);
			proto_util.writeUByte(memoryStream_8_26, 26);
			// groupid (32-bit) is followed by type (byte). For example, write_8_26(7, 2) writes 8,
			// 26, 7, 2.
			proto_util.writeUInt(memoryStream_8_26, groupid);
			proto_util.writeUByte(memoryStream_8_26, type);
			return memoryStream_8_26;
		}

		/// <summary>
		/// 读取各种CD
		/// </summary>
		public static MemoryStream write_8_27()
		{
			MemoryStream memoryStream_8_27 = new MemoryStream();
			proto_util.writeUByte(memoryStream_8_27, 8);
			proto_util.writeUByte(memoryStream_8_27, 27);
			return memoryStream_8_27;
		}

		/// <summary>
		/// 请求froze信息
		/// </summary>
		public static MemoryStream write_8_28()
		{
			MemoryStream memoryStream_8_28 = new MemoryStream();
			proto_util.writeUByte(memoryStream_8_28, 8);
			// Sub-commands 28 to 31 are all header-only and differ only in this second value.
			proto_util.writeUByte(memoryStream_8_28, 28);
			return memoryStream_8_28;
		}

		/// <summary>
		/// 解除froze
		/// </summary>
		public static MemoryStream write_8_29()
		{
			MemoryStream memoryStream_8_29 = new MemoryStream();
			proto_util.writeUByte(memoryStream_8_29, 8);
			proto_util.writeUByte(memoryStream_8_29, 29);
			return memoryStream_8_29;
		}

		/// <summary>
		/// 自动解除froze
		/// </summary>
		public static MemoryStream write_8_30()
		{
			MemoryStream memoryStream_8_30 = new MemoryStream();
			proto_util.writeUByte(memoryStream_8_30, 8);
			proto_util.writeUByte(memoryStream_8_30, 30);
			return memoryStream_8_30;
		}

		/// <summary>
		/// 批量解冻
		/// </summary>
		public static MemoryStream write_8_31()
		{
			MemoryStream memoryStream_8_31 = new MemoryStream();
			proto_util.writeUByte(memoryStream_8_31, 8);
			proto_util.writeUByte(memoryStream_8_31, 31);
			return memoryStream_8_31;
		}

		/// <summary>
		/// 商城充值首充
		/// </summary>
		public static MemoryStream write_8_32(UInt32 gold, UInt32 goodsId)
		{
			MemoryStream memoryStream_8_32 = new MemoryStream();
			proto_util.writeUByte(memoryStream_8_32, 8);
			proto_util.writeUByte(memoryStream_8_32, 32);
			// gold and goodsId are both UInt32 and written in that order. Because the types match,
			// swapping the arguments at a call site still compiles and silently sends the two
			// values reversed.
			proto_util.writeUInt(memoryStream_8_32, gold);
			proto_util.writeUInt(memoryStream_8_32, goodsId);
			return memoryStream_8_32;
		}

		/// <summary>
		/// 爆奖动画
		/// </summary>
		public static MemoryStream write_8_33()
		{
			MemoryStream memoryStream_8_33 = new MemoryStream();
			proto_util.writeUByte(memoryStream_8_33, 8);
			proto_util.writeUByte(memoryStream_8_33, 33);
			return memoryStream_8_33;
		}

		/// <summary>
		/// 请求该人当天的在线礼包
		/// </summary>
		public static MemoryStream write_8_34(Byte page)
		{
			MemoryStream memoryStream_8_34 = new MemoryStream();
			proto_util.writeUByte(memoryStream_8_34, 8);
			proto_util.writeUByte(memoryStream_8_34, 34);
			// page is one byte, so pages from 0 to 255 can be requested.
			proto_util.writeUByte(memoryStream_8_34, page);
			return memoryStream_8_34;
		}

		/// <summary>
		/// 请求某些玩家信息,用逗号隔开
		/// </summary>
		public static MemoryStream write_8_35(List<UInt64> teammateIds)
		{
			MemoryStream memoryStream_8_35 = new MemoryStream();
			proto_util.writeUByte(memoryStream_8_35, 8);
			proto_util.writeUByte(memoryStream_8_35, 35);
			// The whole list goes to writeLoopULong, which decides how the element count and the
			// 64-bit ids are laid out. What is sent is that encoded list, not a comma-joined
			// string.
			proto_util.writeLoopULong(memoryStream_8_35, teammateIds);
			return memoryStream_8_35;
		}

		/// <summary>
		/// 七日领奖
		/// </summary>
		public static MemoryStream write_8_41()
		{
			MemoryStream memoryStream_8_41 = new MemoryStream();
			proto_util.writeUByte(memoryStream_8_41, 8);
			// Sub-commands 41, 43 and 44 share the same summary. They differ only in the
			// sub-command number and in the type byte that 43 adds.
			proto_util.writeUByte(memoryStream_8_41, 41);
			return memoryStream_8_41;
		}

		/// <summary>
		/// 七日领奖
		/// </summary>
		public static MemoryStream write_8_43(Byte type)
		{
			MemoryStream memoryStream_8_43 = new MemoryStream();
			proto_util.writeUByte(memoryStream_8_43, 8);
			proto_util.writeUByte(memoryStream_8_43, 43);
			// type is a single byte here, while write_8_51 sends its type as 32 bits.
			proto_util.writeUByte(memoryStream_8_43, type);
			return memoryStream_8_43;
		}

		/// <summary>
		/// 七日领奖
		/// </summary>
		public static MemoryStream write_8_44()
		{
			MemoryStream memoryStream_8_44 = new MemoryStream();
			proto_util.writeUByte(memoryStream_8_44, 8);
			proto_util.writeUByte(memoryStream_8_44, 44);
			return memoryStream_8_44;
		}

		/// <summary>
		/// 单功能MISC
		/// </summary>
		public static MemoryStream write_8_51(UInt32 type)
		{
			MemoryStream memoryStream_8_51 = new MemoryStream();
			proto_util.writeUByte(memoryStream_8_51, 8);
			proto_util.writeUByte(memoryStream_8_51, 51);
			// type is a UInt32, so this selector can go beyond 255, unlike the Byte type fields
			// elsewhere in this module.
			proto_util.writeUInt(memoryStream_8_51, type);
			return memoryStream_8_51;
		}

		/// <summary>
		/// 请求某些玩家信息,用,隔开
		/// </summary>
		public static MemoryStream write_8_52(List<UInt64> friendIds)
		{
			MemoryStream memoryStream_8_52 = new MemoryStream();
			proto_util.writeUByte(memoryStream_8_52, 8);
			proto_util.writeUByte(memoryStream_8_52, 52);
			// This uses the same list writer as write_8_35 under a different sub-command number.
			// Only the 52 in the header separates the two requests.
			proto_util.writeLoopULong(memoryStream_8_52, friendIds);
			return memoryStream_8_52;
		}

		/// <summary>
		/// 玩家头像创建
		/// </summary>
		public static MemoryStream write_8_54(UInt64 id)
		{
			MemoryStream memoryStream_8_54 = new MemoryStream();
			proto_util.writeUByte(memoryStream_8_54, 8);
			proto_util.writeUByte(memoryStream_8_54, 54);
			// id is written as a 64-bit value.
			proto_util.writeULong(memoryStream_8_54, id);
			return memoryStream_8_54;
		}

		/// <summary>
		/// 查看自己头像信息
		/// </summary>
		public static MemoryStream write_8_56()
		{
			MemoryStream memoryStream_8_56 = new MemoryStream();
			proto_util.writeUByte(memoryStream_8_56, 8);
			proto_util.writeUByte(memoryStream_8_56, 56);
			return memoryStream_8_56;
		}

		/// <summary>
		/// 进入城城争霸赛
		/// </summary>
		public static MemoryStream write_8_57()
		{
			MemoryStream memoryStream_8_57 = new MemoryStream();
			proto_util.writeUByte(memoryStream_8_57, 8);
			proto_util.writeUByte(memoryStream_8_57, 57);
			return memoryStream_8_57;
		}

		/// <summary>
		/// 多奖励领取
		/// </summary>
		public static MemoryStream write_8_59(List<UInt32> list)
		{
			MemoryStream memoryStream_8_59 = new MemoryStream();
			proto_util.writeUByte(memoryStream_8_59, 8);
			proto_util.writeUByte(memoryStream_8_59, 59);
			// The reward ids go through writeLoopUInt, which lays out the 32-bit elements of the
			// list.
			proto_util.writeLoopUInt(memoryStream_8_59, list);
			return memoryStream_8_59;
		}

		/// <summary>
		/// 角色还原默认移动速度
		/// </summary>
		public static MemoryStream write_8_62()
		{
			MemoryStream memoryStream_8_62 = new MemoryStream();
			proto_util.writeUByte(memoryStream_8_62, 8);
			proto_util.writeUByte(memoryStream_8_62, 62);
			return memoryStream_8_62;
		}

		/// <summary>
		/// 角色选择方式
		/// </summary>
		public static MemoryStream write_8_63(Byte way, UInt32 group)
		{
			MemoryStream memoryStream_8_63 = new MemoryStream();
			proto_util.writeUByte(memoryStream_8_63, 8);
			proto_util.writeUByte(memoryStream_8_63, 63);
			// way (byte) comes before group (32-bit). For example, write_8_63(1, 300) writes 8,
			// 63, 1, 300.
			proto_util.writeUByte(memoryStream_8_63, way);
			proto_util.writeUInt(memoryStream_8_63, group);
			return memoryStream_8_63;
		}

		/// <summary>
		/// 更新BOSS分组信息
		/// </summary>
		public static MemoryStream write_8_65()
		{
			MemoryStream memoryStream_8_65 = new MemoryStream();
			proto_util.writeUByte(memoryStream_8_65, 8);
			proto_util.writeUByte(memoryStream_8_65, 65);
			return memoryStream_8_65;
		}

		/// <summary>
		/// 领取离线经验
		/// </summary>
		public static MemoryStream write_8_67()
		{
			MemoryStream memoryStream_8_67 = new MemoryStream();
			proto_util.writeUByte(memoryStream_8_67, 8);
			// Sub-commands 67, 68, 69, 73 and 76 are all header-only, so what is claimed is chosen
			// purely by the sub-command number.
			proto_util.writeUByte(memoryStream_8_67, 67);
			return memoryStream_8_67;
		}

		/// <summary>
		/// 领取离线货币
		/// </summary>
		public static MemoryStream write_8_68()
		{
			MemoryStream memoryStream_8_68 = new MemoryStream();
			proto_util.writeUByte(memoryStream_8_68, 8);
			proto_util.writeUByte(memoryStream_8_68, 68);
			return memoryStream_8_68;
		}

		/// <summary>
		/// 领取对应级别的离线奖励
		/// </summary>
		public static MemoryStream write_8_69()
		{
			MemoryStream memoryStream_8_69 = new MemoryStream();
			proto_util.writeUByte(memoryStream_8_69, 8);
			proto_util.writeUByte(memoryStream_8_69, 69);
			return memoryStream_8_69;
		}

		/// <summary>
		/// 可领取的离线奖励对应的等级
		/// </summary>
		public static MemoryStream write_8_73()
		{
			MemoryStream memoryStream_8_73 = new MemoryStream();
			proto_util.writeUByte(memoryStream_8_73, 8);
			proto_util.writeUByte(memoryStream_8_73, 73);
			return memoryStream_8_73;
		}

		/// <summary>
		/// 领取离线经验货币For VIP2
		/// </summary>
		public static MemoryStream write_8_76()
		{
			MemoryStream memoryStream_8_76 = new MemoryStream();
			proto_util.writeUByte(memoryStream_8_76, 8);
			proto_util.writeUByte(memoryStream_8_76, 76);
			return memoryStream_8_76;
		}

		/// <summary>
		/// 冒险王小游戏
		/// </summary>
		public static MemoryStream write_8_78()
		{
			MemoryStream memoryStream_8_78 = new MemoryStream();
			proto_util.writeUByte(memoryStream_8_78, 8);
			proto_util.writeUByte(memoryStream_8_78, 78);
			return memoryStream_8_78;
		}

		/// <summary>
		/// 触发爆完美蛋奖励
		/// </summary>
		public static MemoryStream write_8_79()
		{
			MemoryStream memoryStream_8_79 = new MemoryStream();
			proto_util.writeUByte(memoryStream_8_79, 8);
			proto_util.writeUByte(memoryStream_8_79, 79);
			return memoryStream_8_79;
		}

		/// <summary>
		/// 发起结束匹配
		/// </summary>
		public static MemoryStream write_8_80()
		{
			MemoryStream memoryStream_8_80 = new MemoryStream();
			proto_util.writeUByte(memoryStream_8_80, 8);
			// Header-only request; nothing but 8 and 80 is written.
			proto_util.writeUByte(memoryStream_8_80, 80);
			return memoryStream_8_80;
		}

		/// <summary>
		/// 分组信息
		/// </summary>
		public static MemoryStream write_8_82(UInt32 mapId)
		{
			MemoryStream memoryStream_8_82 = new MemoryStream();
			proto_util.writeUByte(memoryStream_8_82, 8);
			proto_util.writeUByte(memoryStream_8_82, 82);
			// mapId is sent as a 32-bit value with no check.
			proto_util.writeUInt(memoryStream_8_82, mapId);
			return memoryStream_8_82;
		}

		/// <summary>
		/// 更换皮肤
		/// </summary>
		public static MemoryStream write_8_83(UInt32 goodsId)
		{
			MemoryStream memoryStream_8_83 = new MemoryStream();
			proto_util.writeUByte(memoryStream_8_83, 8);
			proto_util.writeUByte(memoryStream_8_83, 83);
			// goodsId is the only payload and is written as a 32-bit value.
			proto_util.writeUInt(memoryStream_8_83, goodsId);
			return memoryStream_8_83;
		}


	}
}
