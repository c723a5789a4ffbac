/*
 * Builds module 164 request streams; after the header bytes 164 and a command number, command 2
 * appends a list of PKeyValue entries.
 */
using PCustomDataType;
using System.IO;
using System.Collections.Generic;

//协议模块
namespace Proto
{
    //奢尚道具
    public class Module_164
    {
        public Module_164()
        {

        }

		//获取道具信息
		public static MemoryStream write_164_1()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 164);
			proto_util.writeUByte(_stream, 1);
			return _stream;
		}

		//请求奢侈品兑换
		public static MemoryStream write_164_2(List<PKeyValue> goodsList)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 164);
			proto_util.writeUByte(_stream, 2);
			// The list is written by PKeyValue.writeLoop, which fixes its framing.
			PKeyValue.writeLoop(_stream, goodsList);
			return _stream;
		}
	}
}
