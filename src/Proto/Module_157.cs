/*
 * Builds module 157 request streams; each method writes 157 and its command byte into a fresh
 * MemoryStream, then any ids in parameter order, and returns it without shared state.
 */
using PCustomDataType;
using System.IO;

//协议模块
namespace Proto
{
    //开心锤蛋
    public class Module_157
    {
        public Module_157()
        {

        }

		//请求锤蛋信息
		public static MemoryStream write_157_1()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 157);
			proto_util.writeUByte(_stream, 1);
			return _stream;
		}

		//请求锤蛋主条件检测
		public static MemoryStream write_157_7()
		{
			// Commands 7, 8 and 9 send the header only, so the receiver must act on the command
			// byte alone.
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 157);
			proto_util.writeUByte(_stream, 7);
			return _stream;
		}

		//锤蛋
		public static MemoryStream write_157_8()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 157);
			proto_util.writeUByte(_stream, 8);
			return _stream;
		}

		//请求打破结果
		public static MemoryStream write_157_9()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 157);
			proto_util.writeUByte(_stream, 9);
			return _stream;
		}

		//请求一键清晰所有boss信息
		public static MemoryStream write_157_10(ulong assistId, uint bossId)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 157);
			proto_util.writeUByte(_stream, 10);
			// assistId is written as 64 bits and bossId as 32 bits, in that order.
			proto_util.writeULong(_stream, assistId);
			proto_util.writeUInt(_stream, bossId);
			return _stream;
		}

		//请求一键打击
		public static MemoryStream write_157_12(ulong assistId, uint bossId)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 157);
			proto_util.writeUByte(_stream, 12);
			// The payload matches write_157_10 exactly; only the command byte, 12 instead of 10,
			// tells the two apart.
			proto_util.writeULong(_stream, assistId);
			proto_util.writeUInt(_stream, bossId);
			return _stream;
		}

		//升级广播
		public static MemoryStream write_157_13(ulong id)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 157);
			proto_util.writeUByte(_stream, 13);
			// A single 64-bit id follows the header.
			proto_util.writeULong(_stream, id);
			return _stream;
		}
	}
}
