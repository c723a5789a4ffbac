using PCustomDataType;
using System.Collections.Generic;
using System.IO;

//协议模块
namespace Proto
{
    public class Module_4
    {
        public Module_4()
        {

        }

		public static MemoryStream write_4_1(uint p0, uint p1, uint p2, uint p3)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 4);
			proto_util.writeUByte(_stream, 1);
			proto_util.writeUInt(_stream, p0);
			proto_util.writeUInt(_stream, p1);
			proto_util.writeUInt(_stream, p2);
			proto_util.writeUInt(_stream, p3);
			return _stream;
		}

		public static MemoryStream write_4_32()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 4);
			proto_util.writeUByte(_stream, 32);
			return _stream;
		}

		public static MemoryStream write_4_33(uint mapId, uint instance)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 4);
			proto_util.writeUByte(_stream, 33);
			proto_util.writeUInt(_stream, mapId);
			proto_util.writeUInt(_stream, instance);
			return _stream;
		}
	}
}
