/*
 * Builds the one module 158 request: the header bytes 158 and 1, followed by the single byte
 * opType.
 */
using PCustomDataType;
using System.IO;

//协议模块
namespace Proto
{
    //队友助力
    public class Module_158
    {
        public Module_158()
        {

        }

		//请求信息
		public static MemoryStream write_158_1(byte opType)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 158);
			proto_util.writeUByte(_stream, 1);
			proto_util.writeUByte(_stream, opType);
			return _stream;
		}
	}
}
