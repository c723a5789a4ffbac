/*
 * Builds module 137 requests as fresh memory streams, one static writer per command. Each writer
 * emits the module byte 137, its command number, and then its arguments in parameter order using
 * proto_util. Commands 1, 2, 4, 6, 9, 10 and 11 are header only, commands 5 and 15 add one uint,
 * and commands 7, 12 and 13 add two uints. Writers keep no shared state, so this class imposes no
 * call order, and the caller owns each stream.
 */
using System.IO;

namespace Proto {
    /**
    *
    * 模块：仙盟界面--协议生成接口
    */
    public class Module_137 {
        /// <summary>
        /// The constructor sets nothing; every writer is static.
        /// </summary>
        public Module_137() {
        }

        #region 流协议写入

        /// <summary>
        /// 查看仙盟信息--56700
        /// return: I: 
        /// </summary>
        public static MemoryStream write_137_1() {
            // A new stream per call keeps each request's bytes apart from every other request.
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 137);
            proto_util.writeUByte(_write_stream, 1);

            return _write_stream;
        }
        /// <summary>
        /// 查看仙盟自己信息--56701
        /// return: I: 
        /// </summary>
        public static MemoryStream write_137_2() {
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 137);
            proto_util.writeUByte(_write_stream, 2);

            return _write_stream;
        }
        /// <summary>
        /// 查看仙盟列表--56702
        /// return: I: 
        /// </summary>
        public static MemoryStream write_137_4() {
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 137);
            proto_util.writeUByte(_write_stream, 4);

            return _write_stream;
        }
        /// <summary>
        /// 查看成员列表--56703
        /// return: I:<Id:仙盟Id：V:<C_UINT1:VUINT>>
        /// </summary>
        public static MemoryStream write_137_5(uint id) {
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 137);
            proto_util.writeUByte(_write_stream, 5);
            // The single uint ID is the whole payload; write_137_5(3) yields 137, 5, 3.
            proto_util.writeUInt(_write_stream, id);

            return _write_stream;
        }
        /// <summary>
        /// 查看申请列表--56704
        /// return: I: 
        /// </summary>
        public static MemoryStream write_137_6() {
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 137);
            // Header only, command 6.
            proto_util.writeUByte(_write_stream, 6);

            return _write_stream;
        }
        /// <summary>
        /// 仙盟操作--56705
        /// return: I:<Type:类型：V:<C_UINT1:VUINT>|GoodsId:物品Id：V:<C_UINT1:VUINT>>
        /// 1=加入
        /// 2=退出
        /// 3=重命名
        /// </summary>
        public static MemoryStream write_137_7(uint type, uint goodsId) {
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 137);
            proto_util.writeUByte(_write_stream, 7);
            // type is written before goodsId, both as uint; the method sends any uint for type
            // without checking it against the values listed above.
            proto_util.writeUInt(_write_stream, type);
            // goodsId is always written, whatever the type, so the payload layout never varies and
            // callers must supply a value every time.
            proto_util.writeUInt(_write_stream, goodsId);

            return _write_stream;
        }
        /// <summary>
        /// 仙盟同意--56708
        /// return: I: 
        /// </summary>
        public static MemoryStream write_137_9() {
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 137);
            // Header only; the command byte is 9.
            proto_util.writeUByte(_write_stream, 9);

            return _write_stream;
        }
        /// <summary>
        /// 设置弹劾倒计时--56710
        /// return: I: 
        /// </summary>
        public static MemoryStream write_137_10() {
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 137);
            // Header only, command 10.
            proto_util.writeUByte(_write_stream, 10);

            return _write_stream;
        }
        /// <summary>
        /// 仙盟BOSS召唤--56711
        /// return: I: 
        /// </summary>
        public static MemoryStream write_137_11() {
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 137);
            // Header only, command 11; nothing follows the two bytes.
            proto_util.writeUByte(_write_stream, 11);

            return _write_stream;
        }
        /// <summary>
        /// 职位操作--56712
        /// return: I:<Type:类型：V:<C_UINT1:VUINT>|SkillId:目标对象：V:<C_UINT1:VUINT>>
        /// </summary>
        public static MemoryStream write_137_12(uint type, uint skillId) {
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 137);
            proto_util.writeUByte(_write_stream, 12);
            // type comes before skillId, both as uint; the summary calls the second field the
            // target object, and its value is sent unchanged.
            proto_util.writeUInt(_write_stream, type);
            proto_util.writeUInt(_write_stream, skillId);

            return _write_stream;
        }
        /// <summary>
        /// 成员操作--56713
        /// return: I:<Type:类型：V:<C_UINT1:VUINT>|SkillId:目标对象：V:<C_UINT1:VUINT>>
        /// </summary>
        public static MemoryStream write_137_13(uint type, uint skillId) {
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 137);
            proto_util.writeUByte(_write_stream, 13);
            // Same two-uint layout as command 12; only the command byte 13 tells a member
            // operation apart from a position operation.
            proto_util.writeUInt(_write_stream, type);
            proto_util.writeUInt(_write_stream, skillId);

            return _write_stream;
        }
        /// <summary>
        /// 查看仙盟日志--56715
        /// return: I:<Type:日志类型：V:<C_UINT1:VUINT>>
        /// </summary>
        public static MemoryStream write_137_15(uint type) {
            MemoryStream _write_stream = new MemoryStream();
            proto_util.writeUByte(_write_stream, 137);
            proto_util.writeUByte(_write_stream, 15);
            // The log type uint is the only payload.
            proto_util.writeUInt(_write_stream, type);

            return _write_stream;
        }

        #endregion
    }
}
