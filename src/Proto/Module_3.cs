/*
 * Builds outgoing request messages for command group 3. Each static method creates a new
 * MemoryStream, writes the group id 3 and then its own command id with writeUByte, and appends its
 * arguments in parameter order. It returns the stream to the caller. The methods keep no state and
 * can be called in any order. The receiver must read each field in the same order and width as it
 * is written here.
 */
using System.IO;
using System.Collections.Generic;
namespace Proto{
	public class Module_3 {//用户协议
		public Module_3(){
		}

		/// <summary>
		/// The login message is only the two id bytes: nothing else, such as an account or
		/// credential, is written into it.
		/// </summary>
		public static MemoryStream write_3_1(){//发送登录
			MemoryStream buf = new MemoryStream();//3_1 
			proto_util.writeUByte(buf,3);
			proto_util.writeUByte(buf,1);

			return buf;
		}
		/// <summary>
		/// Header-only like 3_1; each call allocates a new stream, so a buffer is never shared
		/// between heartbeats.
		/// </summary>
		public static MemoryStream write_3_2(){//心跳
			MemoryStream buf = new MemoryStream();//3_2 心跳
			proto_util.writeUByte(buf,3);
			proto_util.writeUByte(buf,2);

			return buf;
		}
		/// <summary>
		/// The role id follows the header as a 64-bit unsigned value written by writeULong.
		/// </summary>
		public static MemoryStream write_3_3(ulong id){//选择角色
			MemoryStream buf = new MemoryStream();//3_3 
			proto_util.writeUByte(buf,3);
			proto_util.writeUByte(buf,3);
			proto_util.writeULong(buf,id);
			return buf;
		}
		public static MemoryStream write_3_5(){//招募英雄
			MemoryStream buf = new MemoryStream();//3_5 
			proto_util.writeUByte(buf,3);
			proto_util.writeUByte(buf,5);
			return buf;
		}
		/// <summary>
		/// hp is written as a ulong and mp as a uint, so the payload is a 64-bit field followed by
		/// a 32-bit one; swapping the two writes would shift every field the receiver reads.
		/// </summary>
		public static MemoryStream write_3_6(ulong hp,uint mp){//属性同步
			MemoryStream buf = new MemoryStream();//3_6 
			proto_util.writeUByte(buf,3);
			proto_util.writeUByte(buf,6);
			proto_util.writeULong(buf,hp);
			proto_util.writeUInt(buf,mp);
			return buf;
		}
		/// <summary>
		/// newName goes to writeString as given; no null, empty or length check happens here, so
		/// any such handling rests with proto_util.
		/// </summary>
		public static MemoryStream write_3_7(string newName){//修改角色名称
			MemoryStream buf = new MemoryStream();//3_7 
			proto_util.writeUByte(buf,3);
			proto_util.writeUByte(buf,7);
			proto_util.writeString(buf,newName);
			return buf;
		}
		/// <summary>
		/// Same layout as 3_7, differing only in the command byte 8.
		/// </summary>
		public static MemoryStream write_3_8(string newName){//改公会名称
			MemoryStream buf = new MemoryStream();//3_8 
			proto_util.writeUByte(buf,3);
			proto_util.writeUByte(buf,8);
			proto_util.writeString(buf,newName);
			return buf;
		}
		/// <summary>
		/// The friend's name is sent as a string rather than an id, encoded by writeString with no
		/// checks here.
		/// </summary>
		public static MemoryStream write_3_12(string name){//到指定好友附近
			MemoryStream buf = new MemoryStream();//3_12 
			proto_util.writeUByte(buf,3);
			proto_util.writeUByte(buf,12);
			proto_util.writeString(buf,name);
			return buf;
		}
		/// <summary>
		/// type is written as a 32-bit uint, unlike the byte-sized type arguments of 3_40, 3_43 and
		/// 3_51.
		/// </summary>
		public static MemoryStream write_3_20(uint type){//传送门传送
			MemoryStream buf = new MemoryStream();//3_20 
			proto_util.writeUByte(buf,3);
			proto_util.writeUByte(buf,20);
			proto_util.writeUInt(buf,type);
			return buf;
		}
		public static MemoryStream write_3_38(){//领取每日20元宝
			MemoryStream buf = new MemoryStream();//3_38 
			proto_util.writeUByte(buf,3);
			proto_util.writeUByte(buf,38);
			return buf;
		}
		public static MemoryStream write_3_39(){//领取连续登陆礼物
			MemoryStream buf = new MemoryStream();//3_39 
			proto_util.writeUByte(buf,3);
			proto_util.writeUByte(buf,39);
			return buf;
		}
		/// <summary>
		/// type is a byte, so only values 0 to 255 can be sent.
		/// </summary>
		public static MemoryStream write_3_40(byte type){//领取签到奖励
			MemoryStream buf = new MemoryStream();//3_40 
			proto_util.writeUByte(buf,3);
			proto_util.writeUByte(buf,40);
			proto_util.writeUByte(buf,type);
			return buf;
		}
		public static MemoryStream write_3_42(){//领取每日累计充值
			MemoryStream buf = new MemoryStream();//3_42 
			proto_util.writeUByte(buf,3);
			proto_util.writeUByte(buf,42);
			return buf;
		}
		public static MemoryStream write_3_43(byte type){//领取新手奖励
			MemoryStream buf = new MemoryStream();//3_43 
			proto_util.writeUByte(buf,3);
			proto_util.writeUByte(buf,43);
			proto_util.writeUByte(buf,type);
			return buf;
		}
		public static MemoryStream write_3_50(){//领取在线奖励
			MemoryStream buf = new MemoryStream();//3_50 
			proto_util.writeUByte(buf,3);
			proto_util.writeUByte(buf,50);
			return buf;
		}
		public static MemoryStream write_3_51(byte type){//领取七天登陆礼包
			MemoryStream buf = new MemoryStream();//3_51 
			proto_util.writeUByte(buf,3);
			proto_util.writeUByte(buf,51);
			proto_util.writeUByte(buf,type);
			return buf;
		}
		/// <summary>
		/// pkMode is sent as a single byte after the header.
		/// </summary>
		public static MemoryStream write_3_53(byte pkMode){//更改pk模式
			MemoryStream buf = new MemoryStream();//3_53 
			proto_util.writeUByte(buf,3);
			proto_util.writeUByte(buf,53);
			proto_util.writeUByte(buf,pkMode);
			return buf;
		}
		public static MemoryStream write_3_54(){//纯属测试，魔心币兑换仙玉
			MemoryStream buf = new MemoryStream();//3_54 
			proto_util.writeUByte(buf,3);
			proto_util.writeUByte(buf,54);
			return buf;
		}
		public static MemoryStream write_3_57(){//领取黄钻福利
			MemoryStream buf = new MemoryStream();//3_57 
			proto_util.writeUByte(buf,3);
			proto_util.writeUByte(buf,57);
			return buf;
		}
		public static MemoryStream write_3_58(byte sn){//领取累计充值礼包
			MemoryStream buf = new MemoryStream();//3_58 
			proto_util.writeUByte(buf,3);
			proto_util.writeUByte(buf,58);
			proto_util.writeUByte(buf,sn);
			return buf;
		}
		/// <summary>
		/// The payload is opType first, then info; both go out unchanged.
		/// </summary>
		public static MemoryStream write_3_59(byte opType,uint info){//世界频道文字喊话客户端存储信息
			MemoryStream buf = new MemoryStream();//3_59 
			proto_util.writeUByte(buf,3);
			proto_util.writeUByte(buf,59);
			proto_util.writeUByte(buf,opType);
			proto_util.writeUInt(buf,info);
			return buf;
		}
		public static MemoryStream write_3_60(){//查询个人数据
			MemoryStream buf = new MemoryStream();//3_60 
			proto_util.writeUByte(buf,3);
			proto_util.writeUByte(buf,60);
			return buf;
		}
		/// <summary>
		/// The flag's encoding is left to writeBool.
		/// </summary>
		public static MemoryStream write_3_61(bool isRemind){//设置引导提醒
			MemoryStream buf = new MemoryStream();//3_61 
			proto_util.writeUByte(buf,3);
			proto_util.writeUByte(buf,61);
			proto_util.writeBool(buf,isRemind);
			return buf;
		}
		/// <summary>
		/// writeLoop alone decides how the list count and each key/value pair are laid out; this
		/// method only adds the two header bytes in front.
		/// </summary>
		public static MemoryStream write_3_63(List<PCustomDataType.PKeyValue64> list){//设置个人信息
			MemoryStream buf = new MemoryStream();//3_63 
			proto_util.writeUByte(buf,3);
			proto_util.writeUByte(buf,63);
			PCustomDataType.PKeyValue64.writeLoop(buf,list);
			return buf;
		}
		public static MemoryStream write_3_68(){//终极合成
			MemoryStream buf = new MemoryStream();//3_68 
			proto_util.writeUByte(buf,3);
			proto_util.writeUByte(buf,68);
			return buf;
		}
		/// <summary>
		/// 复活 (3_11, chosen among the module's unused ids: no revive request came with it; see
		/// RoleReliveMsg_3_11). type: 1 in place, 2 paying the revive item, 3/4 at the revive point.
		/// </summary>
		public static MemoryStream write_3_11(uint type){//复活
			MemoryStream buf = new MemoryStream();//3_11 
			proto_util.writeUByte(buf,3);
			proto_util.writeUByte(buf,11);
			// type is written with writeUInt, the same width as 3_20's type, so a value such as 3
			// still takes a full uint field.
			proto_util.writeUInt(buf,type);
			return buf;
		}
	}
}
