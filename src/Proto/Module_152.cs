/*
 * Builds the outgoing byte messages for module 152, one static factory per command. Each factory
 * makes a new MemoryStream, writes the module byte 152 and then its own command byte through
 * proto_util, appends its arguments in parameter order, and returns the stream to the caller. No
 * state is shared between calls, so the factories can be called in any order and each result is
 * independent of the others. The command bytes used here are not contiguous (1, 2, 3, 5, 6 and so
 * on).
 */
using PCustomDataType;
using System.IO;

//协议模块
namespace Proto
{
    //摇一摇
    public class Module_152
    {
        /// <summary>
        /// The constructor does nothing and every member is static, so an instance holds no state;
        /// callers use the static factories directly.
        /// </summary>
        public Module_152()
        {

        }

		//请求摇一摇自己的信息
		public static MemoryStream write_152_1()
		{
			// A fresh stream per call keeps messages from sharing a buffer; the caller owns the
			// returned stream and its disposal.
			MemoryStream _stream = new MemoryStream();
			// The first byte names the module and the second the command, so write_152_1 yields
			// the two bytes 152 then 1 with no payload.
			proto_util.writeUByte(_stream, 152);
			proto_util.writeUByte(_stream, 1);
			return _stream;
		}

		//请求摇一摇好友信息
		public static MemoryStream write_152_2()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 152);
			proto_util.writeUByte(_stream, 2);
			return _stream;
		}

		//移动切换房间
		public static MemoryStream write_152_3(ushort roomId, byte type)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 152);
			proto_util.writeUByte(_stream, 3);
			// The payload follows the header in parameter order: roomId as an unsigned short, then
			// type as a single byte; a reader must consume them in the same order.
			proto_util.writeUShort(_stream, roomId);
			proto_util.writeUByte(_stream, type);
			return _stream;
		}

		//好友离开摇
		public static MemoryStream write_152_5(ulong roleId)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 152);
			proto_util.writeUByte(_stream, 5);
			// roleId goes in as a full 64-bit unsigned value right after the two header bytes.
			proto_util.writeULong(_stream, roleId);
			return _stream;
		}

		//切换语音
		public static MemoryStream write_152_6(bool isForce)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 152);
			proto_util.writeUByte(_stream, 6);
			// The flag is written through writeBool, so its on-wire form is whatever that helper
			// uses for true and false.
			proto_util.writeBool(_stream, isForce);
			return _stream;
		}

		//表白应答
		public static MemoryStream write_152_7(byte type, ulong roleId, bool isAgree)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 152);
			proto_util.writeUByte(_stream, 7);
			// Field order here is type, roleId, isAgree; swapping any two would shift every later
			// field for the receiver.
			proto_util.writeUByte(_stream, type);
			proto_util.writeULong(_stream, roleId);
			proto_util.writeBool(_stream, isAgree);
			return _stream;
		}

		//代币送达
		public static MemoryStream write_152_11()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 152);
			proto_util.writeUByte(_stream, 11);
			return _stream;
		}

		//体验手持道具
		public static MemoryStream write_152_14(byte type)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 152);
			proto_util.writeUByte(_stream, 14);
			proto_util.writeUByte(_stream, type);
			return _stream;
		}

		//提交泡泡戳
		public static MemoryStream write_152_19(ushort bubbleId)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 152);
			proto_util.writeUByte(_stream, 19);
			proto_util.writeUShort(_stream, bubbleId);
			return _stream;
		}

		//手持道具更新到期时间
		public static MemoryStream write_152_21()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 152);
			proto_util.writeUByte(_stream, 21);
			return _stream;
		}

		//发弹幕
		public static MemoryStream write_152_23(string barrage)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 152);
			proto_util.writeUByte(_stream, 23);
			// The text is handed to writeString, which decides how it is framed; nothing here
			// limits the length of barrage.
			proto_util.writeString(_stream, barrage);
			return _stream;
		}

		//鸡儿发誓
		public static MemoryStream write_152_25(string oath)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 152);
			proto_util.writeUByte(_stream, 25);
			// oath is framed by writeString the same way as the text in write_152_23.
			proto_util.writeString(_stream, oath);
			return _stream;
		}

		//活力自救
		public static MemoryStream write_152_26()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 152);
			proto_util.writeUByte(_stream, 26);
			return _stream;
		}

		//摘取幸运采集物
		public static MemoryStream write_152_27(uint forageId)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 152);
			proto_util.writeUByte(_stream, 27);
			// forageId is written as a 32-bit unsigned value, wider than the 16-bit ids used by
			// write_152_3 and write_152_19.
			proto_util.writeUInt(_stream, forageId);
			return _stream;
		}

		//幸运采集物广播
		public static MemoryStream write_152_28()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 152);
			proto_util.writeUByte(_stream, 28);
			return _stream;
		}

		//请求对方语音状信息
		public static MemoryStream write_152_29()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 152);
			proto_util.writeUByte(_stream, 29);
			return _stream;
		}

		//幸运采集物获得次数
		public static MemoryStream write_152_30()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 152);
			proto_util.writeUByte(_stream, 30);
			return _stream;
		}

		//解除语情侣关系
		public static MemoryStream write_152_31()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 152);
			proto_util.writeUByte(_stream, 31);
			return _stream;
		}

		//发起下棋
		public static MemoryStream write_152_32()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 152);
			proto_util.writeUByte(_stream, 32);
			return _stream;
		}

		//对方下棋
		public static MemoryStream write_152_33()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 152);
			proto_util.writeUByte(_stream, 33);
			return _stream;
		}

		//下棋解决方案
		public static MemoryStream write_152_34(byte solution)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 152);
			proto_util.writeUByte(_stream, 34);
			// solution is a raw byte; its value is not checked here, so anything from 0 to 255 is
			// sent as given.
			proto_util.writeUByte(_stream, solution);
			return _stream;
		}

		//观看情侣信息
		public static MemoryStream write_152_35()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 152);
			proto_util.writeUByte(_stream, 35);
			return _stream;
		}

		//切换情侣表情
		public static MemoryStream write_152_36()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 152);
			proto_util.writeUByte(_stream, 36);
			return _stream;
		}

		//切换情侣座驾
		public static MemoryStream write_152_37()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 152);
			proto_util.writeUByte(_stream, 37);
			return _stream;
		}

		//切换情侣光环
		public static MemoryStream write_152_38()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 152);
			proto_util.writeUByte(_stream, 38);
			return _stream;
		}

		//情侣手持公仔互动
		public static MemoryStream write_152_39(byte type)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 152);
			proto_util.writeUByte(_stream, 39);
			// type is one byte, the same payload shape as write_152_14 but under command 39.
			proto_util.writeUByte(_stream, type);
			return _stream;
		}

		//手持道具暂停计时
		public static MemoryStream write_152_40()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 152);
			// Like the other payload-free commands, only the header bytes 152 and 40 are written.
			proto_util.writeUByte(_stream, 40);
			return _stream;
		}
	}
}
