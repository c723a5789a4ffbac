/*
 * Builds module 55 requests, each a new MemoryStream holding just two bytes: module 55, then a
 * request id. None of the methods take arguments or keep state, so the id byte alone tells
 * requests 1, 2, 6, 7, 8, 10 and 12 apart.
 */
using System.IO;

//协议模块
namespace Proto
{
    //家族战
    public class Module_55
    {
        public Module_55()
        {

        }

		//请求家族战状态
		public static MemoryStream write_55_1()
		{
			// Every caller sends these requests bare: the header alone, module byte 55 then the
			// request byte.
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 55);
			proto_util.writeUByte(_stream, 1);
			return _stream;
		}

		//家族战报名
		public static MemoryStream write_55_2()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 55);
			proto_util.writeUByte(_stream, 2);
			return _stream;
		}

		//进入图腾争夺区
		public static MemoryStream write_55_6()
		{
			// write_55_6 and write_55_7 differ only in their id byte, 6 or 7, so a wrong constant
			// here would send the other request without any error.
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 55);
			proto_util.writeUByte(_stream, 6);
			return _stream;
		}

		//离开图腾争夺区
		public static MemoryStream write_55_7()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 55);
			proto_util.writeUByte(_stream, 7);
			return _stream;
		}

		//请求本家族报名成员列表
		public static MemoryStream write_55_8()
		{
			// Ids 3 to 5, 9 and 11 have no writer in this class.
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 55);
			proto_util.writeUByte(_stream, 8);
			return _stream;
		}

		//请求赛区家族排名
		public static MemoryStream write_55_10()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 55);
			proto_util.writeUByte(_stream, 10);
			return _stream;
		}

		//为本家族助威
		public static MemoryStream write_55_12()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 55);
			proto_util.writeUByte(_stream, 12);
			return _stream;
		}
	}
}
