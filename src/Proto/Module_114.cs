/*
 * Builds the header-only request for group 114, command 1: a new MemoryStream holding just the
 * bytes 114 and 1.
 */
using System.IO;

namespace Proto
{
    public class Module_114
    {
        /// <summary>
        /// 请求灵猫图鉴主界面
        /// 
        /// </summary>
        public static MemoryStream write_114_1()
        {
            var _ms_ = new MemoryStream();
            proto_util.writeUByte(_ms_, 114);
            proto_util.writeUByte(_ms_, 1);
            return _ms_;
        }
	}
}
