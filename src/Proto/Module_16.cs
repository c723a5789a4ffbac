/*
 * Builds module 16 request streams; write_16_2 follows the header bytes 16 and 2 with two 16-bit
 * values, id first and num second.
 */
using PCustomDataType;
using System.IO;

//协议模块
namespace Proto
{
    //调试
    public class Module_16
    {
        public Module_16()
        {

        }

		//获取所有物品列表
		public static MemoryStream write_16_1()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 16);
			proto_util.writeUByte(_stream, 1);
			return _stream;
		}

		//获得某种道具
		public static MemoryStream write_16_2(ushort id, ushort num)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 16);
			proto_util.writeUByte(_stream, 2);
			proto_util.writeUShort(_stream, id);
			// num is a ushort, so its range is 0 to 65535.
			proto_util.writeUShort(_stream, num);
			return _stream;
		}
	}
}
