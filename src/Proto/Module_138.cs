/*
 * Builds module 138 requests as new memory streams. Both commands send only the module byte 138
 * and their command number, 1 or 2, with no payload. The caller owns the returned stream.
 */
using System.IO;

namespace Proto {
    /**
    *
    * 模块：麻将--协议生成接口
    */
    public class Module_138 {
        /// <summary>
        /// Empty constructor; both writers are static.
        /// </summary>
        public Module_138() {
        }

        #region 流协议写入

        /// <summary>
        /// 打开麻将--56800
        /// return: I: 
        /// </summary>
        public static MemoryStream write_138_1() {
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 138);
            proto_util.writeUByte(_write_stream, 1);

            return _write_stream;
        }
        /// <summary>
        /// 打开麻将--56801
        /// return: I: 
        /// </summary>
        public static MemoryStream write_138_2() {
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 138);
            proto_util.writeUByte(_write_stream, 2);

            return _write_stream;
        }

        #endregion
    }
}
