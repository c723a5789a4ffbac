/*
 * Builds module 135 requests as fresh memory streams, each starting with the module byte 135 and
 * its command number. Command 1 sends only that header, command 3 adds a uint map ID, and command
 * 7 adds one byte for the refresh way.
 */
using System.IO;

namespace Proto {
    /**
    *
    * 模块：搜寻宝--协议生成接口
    */
    public class Module_135 {
        public Module_135() {
        }

        #region 流协议写入

        /// <summary>
        /// 协议收费提示--56200
        /// return: I: 
        /// </summary>
        public static MemoryStream write_135_1() {
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 135);
            proto_util.writeUByte(_write_stream, 1);

            return _write_stream;
        }
        /// <summary>
        /// 搜寻宝千里传音--56202
        /// return: I:<MapId:地图id：V:<C_UINT1:VUINT>>
        /// </summary>
        public static MemoryStream write_135_3(uint mapId) {
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 135);
            proto_util.writeUByte(_write_stream, 3);
            // write_135_3(8) gives 135, 3, then the map ID 8.
            proto_util.writeUInt(_write_stream, mapId);

            return _write_stream;
        }
        /// <summary>
        /// 刷新收费提示--56203
        /// return: I:<Way:刷新方式：V:<C_BYTE1:VBYTE>>
        /// </summary>
        public static MemoryStream write_135_7(byte way) {
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 135);
            proto_util.writeUByte(_write_stream, 7);
            // way is a byte, so only 0–255 can be sent.
            proto_util.writeUByte(_write_stream, way);

            return _write_stream;
        }

        #endregion
    }
}
