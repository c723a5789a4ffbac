/*
 * Builds module 169 request streams. Each method writes 169 and its command number into a new
 * MemoryStream and then either nothing, one byte, or a list of PKeyString entries.
 */
using PCustomDataType;
using System.IO;
using System.Collections.Generic;

//协议模块
namespace Proto
{
    //全民寻宝
    public class Module_169
    {
        public Module_169()
        {

        }

		//请求寻宝
		public static MemoryStream write_169_1()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 169);
			proto_util.writeUByte(_stream, 1);
			return _stream;
		}

		//请求寻宝阶段
		public static MemoryStream write_169_2(byte stage)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 169);
			proto_util.writeUByte(_stream, 2);
			proto_util.writeUByte(_stream, stage);
			return _stream;
		}

		//锁定/取锁定
		public static MemoryStream write_169_3(List<PKeyString> nameList)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 169);
			proto_util.writeUByte(_stream, 3);
			// PKeyString.writeLoop writes the whole nameList after the header and decides its
			// framing.
			PKeyString.writeLoop(_stream, nameList);
			return _stream;
		}

		//投注队伍
		public static MemoryStream write_169_4(byte stage)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 169);
			proto_util.writeUByte(_stream, 4);
			// Command 4 carries the same one-byte stage payload as command 2; only the command
			// byte differs.
			proto_util.writeUByte(_stream, stage);
			return _stream;
		}

		//领取荣誉
		public static MemoryStream write_169_5(byte result)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 169);
			proto_util.writeUByte(_stream, 5);
			// result is forwarded as a raw byte.
			proto_util.writeUByte(_stream, result);
			return _stream;
		}
	}
}
