using PCustomDataType;
using System.Collections.Generic;
using System.IO;

//协议模块
namespace Proto
{
    public class Module_127
    {
        public Module_127()
        {

        }

		public static MemoryStream write_127_1()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 127);
			proto_util.writeUByte(_stream, 1);
			return _stream;
		}

		public static MemoryStream write_127_9()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 127);
			proto_util.writeUByte(_stream, 9);
			return _stream;
		}
	}
}
