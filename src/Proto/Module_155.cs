/*
 * Creates request streams for module 155. Every method allocates its own MemoryStream, writes 155
 * followed by its command byte, then appends any arguments in the order they are declared, and
 * hands back the stream. Methods share no fields and depend on no call order. Several commands
 * carry byte-sized flags or kinds whose values are not checked here, so callers must pass values
 * the receiver understands.
 */
using PCustomDataType;
using System.IO;

//协议模块
namespace Proto
{
    //生态球
    public class Module_155
    {
        public Module_155()
        {

        }

		//请求生态球基础信息
		public static MemoryStream write_155_1()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 155);
			proto_util.writeUByte(_stream, 1);
			return _stream;
		}

		//请求喂养生态物
		public static MemoryStream write_155_2(ulong roleId, byte isRecall)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 155);
			proto_util.writeUByte(_stream, 2);
			proto_util.writeULong(_stream, roleId);
			// isRecall is a byte rather than a bool, so it goes out as one raw byte after the
			// 64-bit roleId.
			proto_util.writeUByte(_stream, isRecall);
			return _stream;
		}

		//生态物广播
		public static MemoryStream write_155_3()
		{
			// Payload-free: only the header bytes 155 and 3 are written.
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 155);
			proto_util.writeUByte(_stream, 3);
			return _stream;
		}

		//生态球升级广播
		public static MemoryStream write_155_4()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 155);
			proto_util.writeUByte(_stream, 4);
			return _stream;
		}

		//请求膜拜
		public static MemoryStream write_155_5(byte type, ulong id)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 155);
			proto_util.writeUByte(_stream, 5);
			// type is written before the 64-bit id, matching the parameter order.
			proto_util.writeUByte(_stream, type);
			proto_util.writeULong(_stream, id);
			return _stream;
		}

		//生态球受到膜拜广播
		public static MemoryStream write_155_6()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 155);
			proto_util.writeUByte(_stream, 6);
			return _stream;
		}

		//请求挑战
		public static MemoryStream write_155_7(ulong id)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 155);
			proto_util.writeUByte(_stream, 7);
			proto_util.writeULong(_stream, id);
			return _stream;
		}

		//挑战更新广播
		public static MemoryStream write_155_8()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 155);
			// As with commands 3, 4 and 6, nothing follows the header.
			proto_util.writeUByte(_stream, 8);
			return _stream;
		}

		//请求生态球成就
		public static MemoryStream write_155_9()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 155);
			proto_util.writeUByte(_stream, 9);
			return _stream;
		}

		//获取成就返回
		public static MemoryStream write_155_10(byte result)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 155);
			proto_util.writeUByte(_stream, 10);
			// result is passed through unchanged as one byte.
			proto_util.writeUByte(_stream, result);
			return _stream;
		}

		//建造升级
		public static MemoryStream write_155_11()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 155);
			proto_util.writeUByte(_stream, 11);
			return _stream;
		}

		//请求收集生态球
		public static MemoryStream write_155_12(byte type)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 155);
			proto_util.writeUByte(_stream, 12);
			proto_util.writeUByte(_stream, type);
			return _stream;
		}

		//请求喂养玩法道具
		public static MemoryStream write_155_13(byte type, byte pos, uint goodsId, byte count)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 155);
			proto_util.writeUByte(_stream, 13);
			// Four fields follow the header in this order: type, pos, goodsId (32-bit), count;
			// count is a single byte, so its range is 0 to 255.
			proto_util.writeUByte(_stream, type);
			proto_util.writeUByte(_stream, pos);
			proto_util.writeUInt(_stream, goodsId);
			proto_util.writeUByte(_stream, count);
			return _stream;
		}

		//请求风向测试
		public static MemoryStream write_155_14(byte way, ushort latticeNumber)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 155);
			proto_util.writeUByte(_stream, 14);
			// way is one byte and latticeNumber a 16-bit unsigned value, giving it a range of 0 to
			// 65535.
			proto_util.writeUByte(_stream, way);
			proto_util.writeUShort(_stream, latticeNumber);
			return _stream;
		}

		//请求房间可膜拜角色
		public static MemoryStream write_155_16(byte type)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 155);
			proto_util.writeUByte(_stream, 16);
			// Same single-byte payload shape as write_155_12, but under command 16.
			proto_util.writeUByte(_stream, type);
			return _stream;
		}
	}
}
