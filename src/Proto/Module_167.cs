/*
 * Builds module 167 request streams, each starting with 167 and a command number; only command 2
 * has a payload, two bytes.
 */
using PCustomDataType;
using System.IO;

//协议模块
namespace Proto
{
    //魔幻地牢
    public class Module_167
    {
        public Module_167()
        {

        }

		//地图查询
		public static MemoryStream write_167_1()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 167);
			proto_util.writeUByte(_stream, 1);
			return _stream;
		}

		//行动执行
		public static MemoryStream write_167_2(byte type, byte state)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 167);
			proto_util.writeUByte(_stream, 2);
			// type is written before state; both are single bytes, so this message carries two
			// payload bytes after the two header bytes.
			proto_util.writeUByte(_stream, type);
			proto_util.writeUByte(_stream, state);
			return _stream;
		}

		//角色点击
		public static MemoryStream write_167_3()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 167);
			proto_util.writeUByte(_stream, 3);
			return _stream;
		}
	}
}
