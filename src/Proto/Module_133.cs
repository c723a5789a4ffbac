/*
 * Encodes module 133 BOSS requests into new memory streams, writing the module byte 133, the
 * command number, then any arguments in parameter order. Commands 2 and 3 are header only, command
 * 1 adds a map ID, and command 4 adds a BOSS ID and an operation byte. Calls share no state.
 */
using System.IO;

namespace Proto {
    /**
    *
    * 模块：BOSS--协议生成接口
    */
    public class Module_133 {
        /// <summary>
        /// Empty constructor; writers are static.
        /// </summary>
        public Module_133() {
        }

        #region 流协议写入

        /// <summary>
        /// 打开地图历史击杀BOSS--56300
        /// return: I:<MapId:地图ID：V:<C_UINT1:VUINT>>
        /// 当前地图BOSS
        /// </summary>
        public static MemoryStream write_133_1(uint mapId) {
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 133);
            proto_util.writeUByte(_write_stream, 1);
            // The map ID is the only payload, so write_133_1(12) produces 133, 1, then 12.
            proto_util.writeUInt(_write_stream, mapId);

            return _write_stream;
        }
        /// <summary>
        /// 打开全服BOSS--56301
        /// return: I: 
        /// </summary>
        public static MemoryStream write_133_2() {
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 133);
            proto_util.writeUByte(_write_stream, 2);

            return _write_stream;
        }
        /// <summary>
        /// 历史击杀boss信息--56302
        /// return: I: 
        /// </summary>
        public static MemoryStream write_133_3() {
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 133);
            proto_util.writeUByte(_write_stream, 3);

            return _write_stream;
        }
        /// <summary>
        /// 全服BOSS设置--56303
        /// return: I:<BossId:设置的BOSSid：V:<C_UINT1:VUINT>|OpType:操作类型：V:<C_BYTE1:VBYTE>>
        /// </summary>
        public static MemoryStream write_133_4(uint bossId, byte opType) {
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 133);
            proto_util.writeUByte(_write_stream, 4);
            // The BOSS ID goes before opType; opType is not checked here, and any byte value is
            // sent as given.
            proto_util.writeUInt(_write_stream, bossId);
            proto_util.writeUByte(_write_stream, opType);

            return _write_stream;
        }

        #endregion
    }
}
