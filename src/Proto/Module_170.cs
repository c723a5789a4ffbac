/*
 * Builds module 170 request streams; command 3 follows the header bytes 170 and 3 with a one-byte
 * pos and a 32-bit id.
 */
using PCustomDataType;
using System.IO;

//协议模块
namespace Proto
{
    //服饰装备
    public class Module_170
    {
        public Module_170()
        {

        }

		//服饰查询
		public static MemoryStream write_170_1()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 170);
			proto_util.writeUByte(_stream, 1);
			return _stream;
		}

		//请求穿戴服饰
		public static MemoryStream write_170_3(byte pos, uint id)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 170);
			proto_util.writeUByte(_stream, 3);
			// pos comes first, so the receiver reads one byte before the 32-bit id.
			proto_util.writeUByte(_stream, pos);
			proto_util.writeUInt(_stream, id);
			return _stream;
		}
	}
}
