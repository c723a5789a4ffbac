/*
 * Builds module 154 messages by writing 154 and a command byte into a new MemoryStream;
 * write_154_4 follows the header with a 16-bit id, while write_154_1 sends the header alone.
 */
using PCustomDataType;
using System.IO;

//协议模块
namespace Proto
{
    //手持道具通用
    public class Module_154
    {
        public Module_154()
        {

        }

		//请求手持道具
		public static MemoryStream write_154_1()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 154);
			proto_util.writeUByte(_stream, 1);
			return _stream;
		}

		//点击手持道具
		public static MemoryStream write_154_4(ushort id)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 154);
			proto_util.writeUByte(_stream, 4);
			proto_util.writeUShort(_stream, id);
			return _stream;
		}
	}
}
