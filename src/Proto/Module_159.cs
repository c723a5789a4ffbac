/*
 * Builds module 159 request streams: header bytes 159 and a command number, then nothing, one
 * 32-bit id, or a list of ids.
 */
using PCustomDataType;
using System.IO;
using System.Collections.Generic;

//协议模块
namespace Proto
{
    //Pet种子
    public class Module_159
    {
        public Module_159()
        {

        }

		//请求Pet种子测试
		public static MemoryStream write_159_1()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 159);
			proto_util.writeUByte(_stream, 1);
			return _stream;
		}

		//请求单一Pet种子属性
		public static MemoryStream write_159_2(uint id)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 159);
			proto_util.writeUByte(_stream, 2);
			proto_util.writeUInt(_stream, id);
			return _stream;
		}

		//请求多个Pet种子属性
		public static MemoryStream write_159_3(List<uint> id)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 159);
			proto_util.writeUByte(_stream, 3);
			// The whole list goes to writeLoopUInt, which decides how its size and items are
			// framed after the header.
			proto_util.writeLoopUInt(_stream, id);
			return _stream;
		}
	}
}
