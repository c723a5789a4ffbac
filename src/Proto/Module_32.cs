/*
 * Builds group-32 requests: each method writes 32 and its command id into a new MemoryStream, and
 * 32_2 then adds the vip byte.
 */
using System.IO;
namespace Proto{
	public class Module_32 {//广告
		public Module_32(){
		}

		public static MemoryStream write_32_1(){//观看结束
			MemoryStream buf = new MemoryStream();//32_1 观看结束
			proto_util.writeUByte(buf,32);
			proto_util.writeUByte(buf,1);

			return buf;
		}
		public static MemoryStream write_32_2(byte vip){//请求类型
			MemoryStream buf = new MemoryStream();//32_2 请求类型
			proto_util.writeUByte(buf,32);
			proto_util.writeUByte(buf,2);
			proto_util.writeUByte(buf,vip);
			return buf;
		}
	}
}
