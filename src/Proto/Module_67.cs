/*
 * Builds module 67 requests. Each method writes module byte 67 and its id into a new MemoryStream,
 * adds at most one uint argument, and returns the stream to the caller. Requests 1 and 4 carry no
 * body.
 */
using PCustomDataType;
using System.Collections.Generic;
using System.IO;

//协议模块
namespace Proto
{
    public class Module_67
    {
        public Module_67()
        {

        }

		public static MemoryStream write_67_1()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 67);
			proto_util.writeUByte(_stream, 1);
			return _stream;
		}

		/// <summary>
		/// write_67_2, write_67_3 and write_67_6 share one body shape, a single uint, so only the
		/// id byte separates the goodsId, tree_id and boxId requests.
		/// </summary>
		public static MemoryStream write_67_2(uint goodsId)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 67);
			proto_util.writeUByte(_stream, 2);
			proto_util.writeUInt(_stream, goodsId);
			return _stream;
		}

		public static MemoryStream write_67_3(uint tree_id)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 67);
			proto_util.writeUByte(_stream, 3);
			proto_util.writeUInt(_stream, tree_id);
			return _stream;
		}

		public static MemoryStream write_67_4()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 67);
			proto_util.writeUByte(_stream, 4);
			return _stream;
		}

		public static MemoryStream write_67_6(uint boxId)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 67);
			proto_util.writeUByte(_stream, 6);
			proto_util.writeUInt(_stream, boxId);
			return _stream;
		}
	}
}
