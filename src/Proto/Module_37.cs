/*
 * Builds group-37 requests: each method writes 37 and its command id into a new MemoryStream. Only
 * 37_2 and 37_4 add a payload, a single uint and a uint list respectively.
 */
using System.IO;
using System.Collections.Generic;
namespace Proto{
	public class Module_37 {//技能
		public Module_37(){
		}

		public static MemoryStream write_37_1(){//指示钥匙
			MemoryStream buf = new MemoryStream();//37_1 指示钥匙
			proto_util.writeUByte(buf,37);
			proto_util.writeUByte(buf,1);

			return buf;
		}
		/// <summary>
		/// The id goes out as a 32-bit unsigned value.
		/// </summary>
		public static MemoryStream write_37_2(uint id){//升级技能
			MemoryStream buf = new MemoryStream();//37_2 升级技能
			proto_util.writeUByte(buf,37);
			proto_util.writeUByte(buf,2);
			proto_util.writeUInt(buf,id);
			return buf;
		}
		/// <summary>
		/// The list is handed unchanged to writeLoopUInt, which lays out its count and elements; no
		/// null or empty check is made here.
		/// </summary>
		public static MemoryStream write_37_4(List<uint> list){//学习心法
			MemoryStream buf = new MemoryStream();//37_4 学习心法
			proto_util.writeUByte(buf,37);
			proto_util.writeUByte(buf,4);
			proto_util.writeLoopUInt(buf,list);
			return buf;
		}
		public static MemoryStream write_37_10(){//请求灵气技能
			MemoryStream buf = new MemoryStream();//37_10 请求灵气技能
			proto_util.writeUByte(buf,37);
			proto_util.writeUByte(buf,10);
			return buf;
		}
		public static MemoryStream write_37_11(){//一键升级灵气技能
			MemoryStream buf = new MemoryStream();//37_11 一键升级灵气技能
			proto_util.writeUByte(buf,37);
			proto_util.writeUByte(buf,11);
			return buf;
		}
		/// <summary>
		/// Header-only: unlike 37_2, no id is sent.
		/// </summary>
		public static MemoryStream write_37_13(){//升级心法
			MemoryStream buf = new MemoryStream();//37_13 升级心法
			proto_util.writeUByte(buf,37);
			proto_util.writeUByte(buf,13);
			return buf;
		}
	}
}
