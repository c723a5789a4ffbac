/*
 * Fills a SysBloodSoul by reading twelve-odd fields in stream order. All scalars are unsigned
 * apart from the name string, and the record ends with attribute through readLoopUInt2.
 */
using System.IO;
using Proto;

namespace com.game.data
{
    public partial class SysDataRead
    {
        public static void ReadSysBloodSoul(SysBloodSoul obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.id = proto_util.readUInt(msdata);
            obj.type = proto_util.readUInt(msdata);
            obj.name = proto_util.readString(msdata);
            obj.icon = proto_util.readUInt(msdata);
            obj.model = proto_util.readUInt(msdata);
            obj.print = proto_util.readUInt(msdata);
            obj.radio = proto_util.readUInt(msdata);
            obj.towards = proto_util.readUInt(msdata);
            obj.attribute = DataRead_Ex.readLoopUInt2(msdata);
        }
    }
}
