/*
 * Builds module 162 request streams: header bytes 162 and a command number, followed by a one-byte
 * kind, an id plus a flag byte, or a lone 32-bit id.
 */
using PCustomDataType;
using System.IO;

//协议模块
namespace Proto
{
    //拍卖行
    public class Module_162
    {
        public Module_162()
        {

        }

		//请求总购物车信息
		public static MemoryStream write_162_1(byte kind)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 162);
			proto_util.writeUByte(_stream, 1);
			proto_util.writeUByte(_stream, kind);
			return _stream;
		}

		//拍卖
		public static MemoryStream write_162_2(uint auctionId, byte isFixedPrice)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 162);
			proto_util.writeUByte(_stream, 2);
			// auctionId is 32-bit and isFixedPrice one raw byte, written in that order.
			proto_util.writeUInt(_stream, auctionId);
			proto_util.writeUByte(_stream, isFixedPrice);
			return _stream;
		}

		//下架拍品
		public static MemoryStream write_162_3(uint id)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 162);
			proto_util.writeUByte(_stream, 3);
			proto_util.writeUInt(_stream, id);
			return _stream;
		}
	}
}
