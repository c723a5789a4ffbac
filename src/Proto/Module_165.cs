/*
 * Builds module 165 request streams, each a new MemoryStream holding 165, a command number and,
 * for commands 4 and 5, one 32-bit id.
 */
using PCustomDataType;
using System.IO;

//协议模块
namespace Proto
{
    //宝箱抽卡
    public class Module_165
    {
        public Module_165()
        {

        }

		//请求界面信息
		public static MemoryStream write_165_1()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 165);
			proto_util.writeUByte(_stream, 1);
			return _stream;
		}

		//请求填充卡片
		public static MemoryStream write_165_2()
		{
			// Commands 1, 2 and 3 carry no payload; the command byte alone tells them apart.
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 165);
			proto_util.writeUByte(_stream, 2);
			return _stream;
		}

		//请求充值回调
		public static MemoryStream write_165_3()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 165);
			proto_util.writeUByte(_stream, 3);
			return _stream;
		}

		//请求开宝箱
		public static MemoryStream write_165_4(uint boxId)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 165);
			proto_util.writeUByte(_stream, 4);
			// boxId and the eventId of write_165_5 have the same 32-bit layout, so only the
			// command byte, 4 or 5, separates them.
			proto_util.writeUInt(_stream, boxId);
			return _stream;
		}

		//请求直接领取宝箱
		public static MemoryStream write_165_5(uint eventId)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 165);
			proto_util.writeUByte(_stream, 5);
			proto_util.writeUInt(_stream, eventId);
			return _stream;
		}
	}
}
