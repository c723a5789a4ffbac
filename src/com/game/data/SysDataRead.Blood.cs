/*
 * Fills a SysBlood by reading its twelve fields in stream order: nine unsigned values, two strings
 * and finally attribute data.
 */
using System.IO;
using Proto;

namespace com.game.data
{
    public partial class SysDataRead
    {
        public static void ReadSysBlood(SysBlood obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.level = proto_util.readUInt(msdata);
            obj.l_level = proto_util.readUInt(msdata);
            obj.s_level = proto_util.readUInt(msdata);
            obj.b_exp = proto_util.readUInt(msdata);
            obj.r_level = proto_util.readUInt(msdata);
            obj.talent = proto_util.readUInt(msdata);
            obj.show_exp = proto_util.readUInt(msdata);
            obj.name = proto_util.readString(msdata);
            obj.icon = proto_util.readString(msdata);
            obj.soul = proto_util.readUInt(msdata);
            // attribute is the last read and the only one through DataRead_Ex, so anything added
            // after it in the layout would need a read after this line.
            obj.attribute = DataRead_Ex.readLoopUInt2(msdata);
        }
    }
}
