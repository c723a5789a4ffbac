/*
 * Builds outgoing request packets for module 129 as fresh memory streams, one static method per
 * command. Each method writes the module number 129 and then its command number as unsigned bytes,
 * followed by its arguments in parameter order, and hands the filled stream to the caller. No
 * state is shared between calls, so they can be made in any order.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto {
    /**
    *
    * 模块：云游商人--协议生成接口
    */
    public class Module_129 {
        /// <summary>
        /// The constructor sets nothing; every writer below is static and needs no instance.
        /// </summary>
        public Module_129() {
        }

        #region 流协议写入

        /// <summary>
        /// 打开云游商店--56200
        /// return: I: 
        /// </summary>
        public static MemoryStream write_129_1() {
            MemoryStream _write_stream = new MemoryStream();
            // The header is the module byte followed by the command byte; every writer in this
            // class starts with exactly these two writes.
            proto_util.writeUByte(_write_stream, 129);
            proto_util.writeUByte(_write_stream, 1);

            return _write_stream;
        }
        /// <summary>
        /// 购买--56201
        /// return: I:<GoodsIds:物品Id列表：V:<C_listk_UINT1:VUINT>|Pos:位置：V:<C_SHORT1:VSHORT>>
        /// </summary>
        public static MemoryStream write_129_2(List<uint> goodsIds, ushort pos) {
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 129);
            proto_util.writeUByte(_write_stream, 2);
            // The goods ID list goes before the position, so for ids [5, 9] and pos 2 the payload
            // after the header is the encoded list and then 2.
            proto_util.writeLoopUInt(_write_stream, goodsIds);
            proto_util.writeUShort(_write_stream, pos);

            return _write_stream;
        }
        /// <summary>
        /// VIP购买--56202
        /// return: I:<Pos:位置：V:<C_SHORT1:VSHORT>>
        /// </summary>
        public static MemoryStream write_129_3(ushort pos) {
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 129);
            proto_util.writeUByte(_write_stream, 3);
            proto_util.writeUShort(_write_stream, pos);

            return _write_stream;
        }
        /// <summary>
        /// 刷新--56206
        /// return: I:<ActId:活动编号：V:<C_UINT1:VUINT>>
        /// </summary>
        public static MemoryStream write_129_4(uint id) {
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 129);
            proto_util.writeUByte(_write_stream, 4);
            proto_util.writeUInt(_write_stream, id);

            return _write_stream;
        }

        #endregion
    }
}
