/*
 * Defines four uint constants and builds two module 139 requests as new memory streams. Each
 * writer emits the module byte 139 and its command number, then one argument: a ushort bubble ID
 * for command 2 or a uint room ID for command 4.
 */
using System.IO;

namespace Proto {
    /**
    *
    * 模块：聊天--协议生成接口
    */
    public class Module_139 {
        public const uint BUBBLE_BOSS_BUBBLE = 35585; // 139_1
        public const uint BUBBLE_BOSS_BUBBLE_CATCH = 35586; // 139_2
        public const uint BUBBLE_BOSS_HP_RATE_REWARDS = 35587; // 139_3
        public const uint BUBBLE_BOSS_GET_HP_RATE_REWARDS = 35588; // 139_4
        public Module_139() {
        }

        #region 流协议写入

        /// <summary>
        /// 气泡动作--56902
        /// return: I:<BubbleId:气泡ID：V:<C_SHORT1:VSHORT>>
        /// </summary>
        public static MemoryStream write_139_2(ushort bubbleId) {
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 139);
            proto_util.writeUByte(_write_stream, 2);
            // write_139_2(5) yields 139, 2, then 5; bubbleId is limited to 0–65535 by its type.
            proto_util.writeUShort(_write_stream, bubbleId);

            return _write_stream;
        }
        /// <summary>
        /// 世界房间信息--56904
        /// return: I:<RoomId:世界频道房间序号：V:<C_UINT1:VUINT>>
        /// </summary>
        public static MemoryStream write_139_4(uint id) {
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 139);
            proto_util.writeUByte(_write_stream, 4);
            // The room ID is written as a uint after the header.
            proto_util.writeUInt(_write_stream, id);

            return _write_stream;
        }

        #endregion
    }
}
