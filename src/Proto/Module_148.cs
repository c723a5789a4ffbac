/*
 * Builds module 148 requests. Each method starts a fresh MemoryStream with 148 and its command
 * value and appends its arguments in parameter order. write_148_3 and write_148_4 carry no
 * payload. The other writers combine a uint groupId with further fields, or send a PKeyValue list
 * alone. The methods share no state.
 */
namespace Proto
{
    using System.Collections.Generic;
    using System.IO;

    public class Module_148
    {
        public Module_148()
        {
        }

        public static MemoryStream write_148_3()
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 148);
            proto_util.writeUByte(stream, 3);
            return stream;
        }

        public static MemoryStream write_148_4()
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 148);
            proto_util.writeUByte(stream, 4);
            return stream;
        }

        public static MemoryStream write_148_5(uint groupId, uint id, byte pos, bool isOnekey)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 148);
            proto_util.writeUByte(stream, 5);
            // groupId, id, pos and isOnekey are written in that order: two uints, one byte, then a
            // bool through writeBool.
            proto_util.writeUInt(stream, groupId);
            proto_util.writeUInt(stream, id);
            proto_util.writeUByte(stream, pos);
            proto_util.writeBool(stream, isOnekey);
            return stream;
        }

        public static MemoryStream write_148_6(uint groupId, byte pos)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 148);
            proto_util.writeUByte(stream, 6);
            // This is a shorter form of write_148_5, with groupId then pos and no id or bool.
            proto_util.writeUInt(stream, groupId);
            proto_util.writeUByte(stream, pos);
            return stream;
        }

        public static MemoryStream write_148_7(List<PCustomDataType.PKeyValue> list)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 148);
            proto_util.writeUByte(stream, 7);
            // The PKeyValue list is the whole payload after the header.
            PCustomDataType.PKeyValue.writeLoop(stream, list);
            return stream;
        }
    }
}
