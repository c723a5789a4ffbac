/*
 * Builds module 141 requests. Each method starts a fresh MemoryStream with 141 and its command
 * value, then appends its arguments in parameter order. The methods share no state. write_141_1
 * sends the header alone. Others add uint ids, and some also add a PKeyValue list or a uint list
 * through the writeLoop helpers.
 */
namespace Proto
{
    using System.Collections.Generic;
    using System.IO;

    public class Module_141
    {
        public Module_141()
        {
        }

        //副业：申请有经验的副业
        public static MemoryStream write_141_1()
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 141);
            proto_util.writeUByte(stream, 1);
            return stream;
        }

        //副业：申请列传副业
        public static MemoryStream write_141_2(uint id)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 141);
            proto_util.writeUByte(stream, 2);
            proto_util.writeUInt(stream, id);
            return stream;
        }

        //副业：学习技能
        public static MemoryStream write_141_3(uint jobId, uint skillId)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 141);
            proto_util.writeUByte(stream, 3);
            proto_util.writeUInt(stream, jobId);
            proto_util.writeUInt(stream, skillId);
            return stream;
        }

        //副业：打包交付货物
        public static MemoryStream write_141_4(uint jobId, List<PCustomDataType.PKeyValue> goodsList)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 141);
            proto_util.writeUByte(stream, 4);
            // jobId comes before the goods list, so the single uint leads the list entries.
            proto_util.writeUInt(stream, jobId);
            PCustomDataType.PKeyValue.writeLoop(stream, goodsList);
            return stream;
        }

        //副业：制作药品
        public static MemoryStream write_141_5(uint jobId, uint productId, List<uint> optionalList, uint num)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 141);
            proto_util.writeUByte(stream, 5);
            proto_util.writeUInt(stream, jobId);
            proto_util.writeUInt(stream, productId);
            // optionalList sits between productId and num. Where num lands in the stream therefore
            // depends on how much writeLoopUInt emits for the list; for example, the same num
            // lands later when the list has more entries.
            proto_util.writeLoopUInt(stream, optionalList);
            proto_util.writeUInt(stream, num);
            return stream;
        }
    }
}
