/*
 * Encodes module 136 requests into new memory streams: the module byte 136 and the command number
 * come first, then arguments in parameter order. Commands 1 and 4 send one type byte, command 2
 * sends a type byte followed by a uint list, and command 6 is header only. No state is kept
 * between calls.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto {
    /**
    *
    * 模块：捐献--协议生成接口
    */
    public class Module_136 {
        /// <summary>
        /// Empty constructor; the writers are static.
        /// </summary>
        public Module_136() {
        }

        #region 流协议写入

        /// <summary>
        /// 打开捐献--56400
        /// return: I:<Type:类型：V:<C_BYTE1:VBYTE>>
        /// </summary>
        public static MemoryStream write_136_1(byte type) {
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 136);
            proto_util.writeUByte(_write_stream, 1);
            proto_util.writeUByte(_write_stream, type);

            return _write_stream;
        }
        /// <summary>
        /// 捐献请求
        /// return: I:<Type:类型：V:<C_BYTE1:VBYTE>|List:列表：V:<C_listk_UINT1:VUINT>>
        /// </summary>
        public static MemoryStream write_136_2(byte type, List<uint> list) {
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 136);
            proto_util.writeUByte(_write_stream, 2);
            // The type byte comes before the list, so the fixed field sits right after the header
            // and the variable-length list, encoded by writeLoopUInt, comes last.
            proto_util.writeUByte(_write_stream, type);
            proto_util.writeLoopUInt(_write_stream, list);

            return _write_stream;
        }
        /// <summary>
        /// 捐献请求
        /// return: I:<Type:类型：V:<C_BYTE1:VBYTE>>
        /// </summary>
        public static MemoryStream write_136_4(byte type) {
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 136);
            proto_util.writeUByte(_write_stream, 4);
            proto_util.writeUByte(_write_stream, type);

            return _write_stream;
        }
        /// <summary>
        /// 捐献请求
        /// return: I: 
        /// </summary>
        public static MemoryStream write_136_6() {
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 136);
            // Header only: 136 then 6.
            proto_util.writeUByte(_write_stream, 6);

            return _write_stream;
        }

        #endregion
    }
}
