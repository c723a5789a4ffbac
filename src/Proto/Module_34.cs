/*
 * Builds group-34 requests in a new MemoryStream: two id bytes, then for 34_2 a ushort type
 * followed by a uint subtype.
 */
using System.IO;
namespace Proto{
	public class Module_34 {//法宝
		public Module_34(){
		}

		public static MemoryStream write_34_1(){//法宝列表
			MemoryStream buf = new MemoryStream();//34_1 法宝列表
			proto_util.writeUByte(buf,34);
			proto_util.writeUByte(buf,1);

			return buf;
		}
		public static MemoryStream write_34_2(ushort type,uint subtype){//升级法宝
			MemoryStream buf = new MemoryStream();//34_2 升级法宝
			proto_util.writeUByte(buf,34);
			proto_util.writeUByte(buf,2);
			proto_util.writeUShort(buf,type);
			proto_util.writeUInt(buf,subtype);
			return buf;
		}
	}
}
