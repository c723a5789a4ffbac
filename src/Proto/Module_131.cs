/*
 * Builds module 131 requests as new memory streams. Both commands carry no payload, so each packet
 * is just the module byte 131 followed by its command number, 1 or 6. The caller owns the returned
 * stream.
 */
using System.IO;

namespace Proto {
    /**
    *
    * 模块：成就--协议生成接口
    */
    public class Module_131 {
        /// <summary>
        /// Empty constructor; both writers are static.
        /// </summary>
        public Module_131() {
        }

        #region 流协议写入

        /// <summary>
        /// 打开成就--56100
        /// return: I: 
        /// </summary>
        public static MemoryStream write_131_1() {
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 131);
            proto_util.writeUByte(_write_stream, 1);

            return _write_stream;
        }
        /// <summary>
        /// 查询生涯战报--56105
        /// return: I: 
        /// </summary>
        public static MemoryStream write_131_6() {
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 131);
            proto_util.writeUByte(_write_stream, 6);

            return _write_stream;
        }

        #endregion
    }
}
