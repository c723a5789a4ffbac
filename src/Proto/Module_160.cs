/*
 * Builds request streams for module 160. Each static method creates a new MemoryStream, writes 160
 * and its command byte, then appends its arguments in declaration order and returns the stream.
 * Most payloads are one or two 64-bit ids, sometimes with a trailing byte flag; no state is kept
 * between calls, so they can be made in any order.
 */
using PCustomDataType;
using System.IO;

//协议模块
namespace Proto
{
    //拳皇对决
    public class Module_160
    {
        public Module_160()
        {

        }

		//请求匹配
		public static MemoryStream write_160_2(byte isOneKey)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 160);
			proto_util.writeUByte(_stream, 2);
			// isOneKey is a byte, not a bool, so it is sent as the raw value the caller passes.
			proto_util.writeUByte(_stream, isOneKey);
			return _stream;
		}

		//取消匹配
		public static MemoryStream write_160_3()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 160);
			proto_util.writeUByte(_stream, 3);
			return _stream;
		}

		//单挑
		public static MemoryStream write_160_5(ulong targetId)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 160);
			proto_util.writeUByte(_stream, 5);
			proto_util.writeULong(_stream, targetId);
			return _stream;
		}

		//挑战结果
		public static MemoryStream write_160_6(ulong targetId, byte isWin)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 160);
			proto_util.writeUByte(_stream, 6);
			// targetId comes first, then isWin as one byte.
			proto_util.writeULong(_stream, targetId);
			proto_util.writeUByte(_stream, isWin);
			return _stream;
		}

		//获取录像
		public static MemoryStream write_160_7(ulong targetId, ulong replayId)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 160);
			proto_util.writeUByte(_stream, 7);
			// targetId is written before replayId; both are 64-bit, so the order is the only thing
			// separating them for the receiver.
			proto_util.writeULong(_stream, targetId);
			proto_util.writeULong(_stream, replayId);
			return _stream;
		}

		//保存录像
		public static MemoryStream write_160_8(ulong targetId, ulong replayId, byte isWin)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 160);
			proto_util.writeUByte(_stream, 8);
			// Same two ids as write_160_7 with an extra isWin byte appended last.
			proto_util.writeULong(_stream, targetId);
			proto_util.writeULong(_stream, replayId);
			proto_util.writeUByte(_stream, isWin);
			return _stream;
		}

		//录像标记
		public static MemoryStream write_160_9(byte opType)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 160);
			proto_util.writeUByte(_stream, 9);
			proto_util.writeUByte(_stream, opType);
			return _stream;
		}

		//标记录像列表
		public static MemoryStream write_160_10()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 160);
			proto_util.writeUByte(_stream, 10);
			return _stream;
		}

		//删除录像
		public static MemoryStream write_160_11(ulong replayId)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 160);
			proto_util.writeUByte(_stream, 11);
			// Only replayId is sent, with no targetId, unlike commands 7, 8 and 16.
			proto_util.writeULong(_stream, replayId);
			return _stream;
		}

		//点赞
		public static MemoryStream write_160_14(ulong replayId)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 160);
			proto_util.writeUByte(_stream, 14);
			proto_util.writeULong(_stream, replayId);
			return _stream;
		}

		//破解
		public static MemoryStream write_160_16(ulong targetId, ulong replayId)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 160);
			proto_util.writeUByte(_stream, 16);
			// The payload layout is identical to write_160_7; the command byte 16 is what
			// distinguishes it.
			proto_util.writeULong(_stream, targetId);
			proto_util.writeULong(_stream, replayId);
			return _stream;
		}

		//幻影单挑
		public static MemoryStream write_160_17()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 160);
			// Header only: the bytes 160 and 17.
			proto_util.writeUByte(_stream, 17);
			return _stream;
		}
	}
}
