/*
 * Builds module 17 request streams: header bytes 17 and a command number followed by 16-bit
 * values.
 */
using PCustomDataType;
using System.IO;

//协议模块
namespace Proto
{
    //使用道具
    public class Module_17
    {
        public Module_17()
        {

        }

		//使用道具
		public static MemoryStream write_17_1(ushort type)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 17);
			proto_util.writeUByte(_stream, 1);
			proto_util.writeUShort(_stream, type);
			return _stream;
		}

		//获得背包道具
		public static MemoryStream write_17_2(ushort id, ushort num)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 17);
			proto_util.writeUByte(_stream, 2);
			// Same layout as write_16_2, id then num as two 16-bit values, but under module 17.
			proto_util.writeUShort(_stream, id);
			proto_util.writeUShort(_stream, num);
			return _stream;
		}
	}
}
