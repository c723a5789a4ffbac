/*
 * Builds module 132 ranking requests as fresh memory streams. Each writer puts the header bytes
 * 132 and its command number first, then any arguments in parameter order. Commands 1, 2 and 10
 * are header only, command 3 adds a byte and a uint, and command 11 adds a list of PKeyValue
 * records. No state is kept between calls.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto {
    /**
    *
    * 模块：排行榜--协议生成接口
    */
    public class Module_132 {
        /// <summary>
        /// Empty constructor; every writer is static.
        /// </summary>
        public Module_132() {
        }

        #region 流协议写入

        /// <summary>
        /// 查询全服战力排行榜--56200
        /// return: I: 
        /// </summary>
        public static MemoryStream write_132_1() {
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 132);
            // Header-only request: the packet is the bytes 132 and 1 as produced by writeUByte.
            proto_util.writeUByte(_write_stream, 1);

            return _write_stream;
        }
        /// <summary>
        /// 查询全服等级排行榜--56201
        /// return: I: 
        /// </summary>
        public static MemoryStream write_132_2() {
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 132);
            proto_util.writeUByte(_write_stream, 2);

            return _write_stream;
        }
        /// <summary>
        /// 查看玩家信息--56202
        /// return: I:<Type:类型：V:<C_BYTE1:VBYTE>|FightPointTitle:战力类型称谓：V:<C_UINT1:VUINT>>
        /// </summary>
        public static MemoryStream write_132_3(byte type, uint fightPointTitle) {
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 132);
            proto_util.writeUByte(_write_stream, 3);
            // type is written before fightPointTitle, so write_132_3(2, 10) yields 132, 3, 2, then
            // 10.
            proto_util.writeUByte(_write_stream, type);
            proto_util.writeUInt(_write_stream, fightPointTitle);

            return _write_stream;
        }
        /// <summary>
        /// 查询跨服战力排行榜--56210
        /// return: I: 
        /// </summary>
        public static MemoryStream write_132_10() {
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 132);
            proto_util.writeUByte(_write_stream, 10);

            return _write_stream;
        }
        /// <summary>
        /// 排行榜请求--56211
        /// return: I:<List:L:<PKeyValue:PKeyValue>>
        /// </summary>
        public static MemoryStream write_132_11(List<PCustomDataType.PKeyValue> list) {
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 132);
            proto_util.writeUByte(_write_stream, 11);
            // PKeyValue.writeLoop owns the list layout; this method adds only the two header bytes
            // before it.
            PCustomDataType.PKeyValue.writeLoop(_write_stream, list);

            return _write_stream;
        }

        #endregion
    }
}
