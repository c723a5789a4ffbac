/*
 * Builds module 153 messages: each static method writes the header bytes 153 and its command
 * number into a new MemoryStream, with write_153_2 adding a 32-bit id after them.
 */
using PCustomDataType;
using System.IO;

//协议模块
namespace Proto
{
    //摇一摇缩略图
    public class Module_153
    {
        public Module_153()
        {

        }

		//请求摇一摇房间人数
		public static MemoryStream write_153_1()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 153);
			proto_util.writeUByte(_stream, 1);
			return _stream;
		}

		//阀值改变推送
		public static MemoryStream write_153_2(uint id)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 153);
			proto_util.writeUByte(_stream, 2);
			proto_util.writeUInt(_stream, id);
			return _stream;
		}
	}
}
