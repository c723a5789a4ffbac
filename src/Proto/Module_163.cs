/*
 * Builds the single module 163 request, a stream holding just the header bytes 163 and 1.
 */
using PCustomDataType;
using System.IO;

//协议模块
namespace Proto
{
    //生态球宝箱
    public class Module_163
    {
        public Module_163()
        {

        }

		//请求宝箱开启条件
		public static MemoryStream write_163_1()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 163);
			proto_util.writeUByte(_stream, 1);
			return _stream;
		}
	}
}
