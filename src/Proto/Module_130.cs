/*
 * Builds module 130 requests as new memory streams. Both commands here carry no payload, so each
 * packet is just the module byte 130 followed by its command number, 1 or 5. The caller owns the
 * returned stream.
 */
using System.IO;

namespace Proto {
    /**
    *
    * 模块：自动化--协议生成接口
    */
    public class Module_130 {
        /// <summary>
        /// Empty constructor; both writers are static.
        /// </summary>
        public Module_130() {
        }

        #region 流协议写入

        /// <summary>
        /// 打开自动设置界面--56000
        /// return: I: 
        /// </summary>
        public static MemoryStream write_130_1() {
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 130);
            proto_util.writeUByte(_write_stream, 1);

            return _write_stream;
        }
        /// <summary>
        /// 同步自动执行信息--56005
        /// return: I: 
        /// </summary>
        public static MemoryStream write_130_5() {
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 130);
            proto_util.writeUByte(_write_stream, 5);

            return _write_stream;
        }

        #endregion
    }
}
