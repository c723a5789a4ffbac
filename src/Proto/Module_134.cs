/*
 * Builds module 134 requests as new memory streams. Both commands send only the module byte 134
 * and their command number, 1 or 2, with no payload. The caller owns the returned stream.
 */
using System.IO;

namespace Proto {
    /**
    *
    * 模块：多倍经验--协议生成接口
    */
    public class Module_134 {
        /// <summary>
        /// Empty constructor; both writers are static.
        /// </summary>
        public Module_134() {
        }

        #region 流协议写入

        /// <summary>
        /// 多倍经验--56100
        /// return: I: 
        /// </summary>
        public static MemoryStream write_134_1() {
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 134);
            proto_util.writeUByte(_write_stream, 1);

            return _write_stream;
        }
        /// <summary>
        /// 一键炼丹--56103
        /// return: I: 
        /// </summary>
        public static MemoryStream write_134_2() {
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 134);
            proto_util.writeUByte(_write_stream, 2);

            return _write_stream;
        }

        #endregion
    }
}
