/*
 * Holds five message-id constants for module 156 and builds two of its request streams, each
 * starting with the bytes 156 and a command number.
 */
using PCustomDataType;
using System.IO;

//协议模块
namespace Proto
{
    //生态环境
    public class Module_156
    {
        /// <summary>
        /// Each constant is 156 * 256 plus the command number: 156 * 256 = 39936, so command 1
        /// gives 39937 and command 5 gives 39941.
        /// </summary>
        public const uint ZorkDoorInfo_156_1 = 39937; // 156_1
        public const uint ZorkDoorRank_156_2 = 39938; // 156_2
        public const uint ZorkDoorResult_156_3 = 39939; // 156_3
        public const uint ZorkDoorFocus_156_4 = 39940; // 156_4
        public const uint ZorkDoorOccopyResult_156_5 = 39941; // 156_5
        public Module_156()
        {

        }

		//请求生态环境详细信息
		public static MemoryStream write_156_1()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 156);
			proto_util.writeUByte(_stream, 1);
			return _stream;
		}

		//请求焦点切换
		public static MemoryStream write_156_4(byte isFocus)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 156);
			proto_util.writeUByte(_stream, 4);
			proto_util.writeUByte(_stream, isFocus);
			return _stream;
		}
	}
}
