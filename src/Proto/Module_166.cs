/*
 * Builds module 166 request streams: the header bytes 166 and a command number, followed by
 * nothing, one opType byte, or a 32-bit petId.
 */
using PCustomDataType;
using System.IO;

//协议模块
namespace Proto
{
    //生态球宠物
    public class Module_166
    {
        public Module_166()
        {

        }

		//查询宠物
		public static MemoryStream write_166_1()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 166);
			proto_util.writeUByte(_stream, 1);
			return _stream;
		}

		//合成孵化
		public static MemoryStream write_166_2(byte opType)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 166);
			proto_util.writeUByte(_stream, 2);
			// opType is passed as a raw byte and is not range-checked here.
			proto_util.writeUByte(_stream, opType);
			return _stream;
		}

		//进化
		public static MemoryStream write_166_3(uint petId)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 166);
			proto_util.writeUByte(_stream, 3);
			proto_util.writeUInt(_stream, petId);
			return _stream;
		}
	}
}
