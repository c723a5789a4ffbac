/*
 * Builds module 171 request streams. Each method writes 171 and its command number into a new
 * MemoryStream, adding a 32-bit timerId for commands 4 and 5 or two flag bytes for command 8.
 */
using PCustomDataType;
using System.IO;

//协议模块
namespace Proto
{
    //光之溪
    public class Module_171
    {
        public Module_171()
        {

        }

		//请求条件
		public static MemoryStream write_171_1()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 171);
			proto_util.writeUByte(_stream, 1);
			return _stream;
		}

		//请求进入光之溪
		public static MemoryStream write_171_2()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 171);
			proto_util.writeUByte(_stream, 2);
			return _stream;
		}

		//请求计时领券
		public static MemoryStream write_171_4(uint timerId)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 171);
			proto_util.writeUByte(_stream, 4);
			proto_util.writeUInt(_stream, timerId);
			return _stream;
		}

		//请求开启定时券
		public static MemoryStream write_171_5(uint timerId)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 171);
			proto_util.writeUByte(_stream, 5);
			// Same 32-bit timerId payload as write_171_4; the command byte 5 instead of 4 is the
			// only difference.
			proto_util.writeUInt(_stream, timerId);
			return _stream;
		}

		//操作通知
		public static MemoryStream write_171_8(byte type, byte isOpen)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 171);
			proto_util.writeUByte(_stream, 8);
			// type is written first and isOpen second, each as one raw byte.
			proto_util.writeUByte(_stream, type);
			proto_util.writeUByte(_stream, isOpen);
			return _stream;
		}
	}
}
