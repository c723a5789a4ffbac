/*
 * Builds the two module 161 request streams, each holding only the header bytes 161 and a command
 * number, 1 or 4, with no payload.
 */
using PCustomDataType;
using System.IO;

//协议模块
namespace Proto
{
    //王者征途
    public class Module_161
    {
        public Module_161()
        {

        }

		//请求列表
		public static MemoryStream write_161_1()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 161);
			proto_util.writeUByte(_stream, 1);
			return _stream;
		}

		//领取每日好礼
		public static MemoryStream write_161_4()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 161);
			proto_util.writeUByte(_stream, 4);
			return _stream;
		}
	}
}
