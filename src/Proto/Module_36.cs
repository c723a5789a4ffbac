/*
 * Builds group-36 requests: each method fills a new MemoryStream with 36 and its command id. Most
 * of them end there, and the rest append one byte argument. The methods share no state.
 */
using System.IO;
namespace Proto{
	public class Module_36 {//物品
		public Module_36(){
		}

		/// <summary>
		/// Header-only, and its comment text matches write_37_1; only the group byte 36 versus 37
		/// tells the two apart.
		/// </summary>
		public static MemoryStream write_36_1(){//指示钥匙
			MemoryStream buf = new MemoryStream();//36_1 指示钥匙
			proto_util.writeUByte(buf,36);
			proto_util.writeUByte(buf,1);

			return buf;
		}
		/// <summary>
		/// Command ids here are not contiguous (1, 4, 5, 6, 10, 13, 14, 16); each method hard-codes
		/// its own.
		/// </summary>
		public static MemoryStream write_36_4(){//请求背包信息
			MemoryStream buf = new MemoryStream();//36_4 请求背包信息
			proto_util.writeUByte(buf,36);
			proto_util.writeUByte(buf,4);
			return buf;
		}
		public static MemoryStream write_36_5(){//一键装备
			MemoryStream buf = new MemoryStream();//36_5 一键装备
			proto_util.writeUByte(buf,36);
			proto_util.writeUByte(buf,5);
			return buf;
		}
		public static MemoryStream write_36_6(){//一键出售
			MemoryStream buf = new MemoryStream();//36_6 一键出售
			proto_util.writeUByte(buf,36);
			proto_util.writeUByte(buf,6);
			return buf;
		}
		public static MemoryStream write_36_10(){//查询灵气技能
			MemoryStream buf = new MemoryStream();//36_10 查询灵气技能
			proto_util.writeUByte(buf,36);
			proto_util.writeUByte(buf,10);
			return buf;
		}
		/// <summary>
		/// page is a byte, so pages above 255 cannot be requested.
		/// </summary>
		public static MemoryStream write_36_13(byte page){//请求试炼信息
			MemoryStream buf = new MemoryStream();//36_13 请求试炼信息
			proto_util.writeUByte(buf,36);
			proto_util.writeUByte(buf,13);
			proto_util.writeUByte(buf,page);
			return buf;
		}
		/// <summary>
		/// opt is passed through unchecked; its meaning is left to the receiver.
		/// </summary>
		public static MemoryStream write_36_14(byte opt){//操控镇宝玉佩
			MemoryStream buf = new MemoryStream();//36_14 操控镇宝玉佩
			proto_util.writeUByte(buf,36);
			proto_util.writeUByte(buf,14);
			proto_util.writeUByte(buf,opt);
			return buf;
		}
		/// <summary>
		/// iWin is a byte rather than a bool, so the caller chooses the exact numeric value sent.
		/// </summary>
		public static MemoryStream write_36_16(byte iWin){//领取资源
			MemoryStream buf = new MemoryStream();//36_16 领取资源
			proto_util.writeUByte(buf,36);
			proto_util.writeUByte(buf,16);
			proto_util.writeUByte(buf,iWin);
			return buf;
		}
	}
}
