/*
 * Builds module 89 requests. write_89_3 sends 89, 3 and a uint id. write_89_4 sends 89, 4 followed
 * by inviteCode through writeString. Each call returns a new stream owned by the caller.
 */
using PCustomDataType;
using System.Collections.Generic;
using System.IO;

//协议模块
namespace Proto
{
    public class Module_89
    {
        public Module_89()
        {

        }

		public static MemoryStream write_89_3(uint id)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 89);
			proto_util.writeUByte(_stream, 3);
			proto_util.writeUInt(_stream, id);
			return _stream;
		}

		public static MemoryStream write_89_4(string inviteCode)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 89);
			proto_util.writeUByte(_stream, 4);
			proto_util.writeString(_stream, inviteCode);
			return _stream;
		}
	}
}
