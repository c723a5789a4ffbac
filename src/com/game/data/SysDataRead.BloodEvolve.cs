/*
 * Fills a SysBloodEvolve by reading five unsigned scalars, then item through readLoopUInt and
 * attribute through readLoopUInt2.
 */
using System.IO;
using Proto;

namespace com.game.data
{
    public partial class SysDataRead
    {
        public static void ReadSysBloodEvolve(SysBloodEvolve obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.lvl = proto_util.readUInt(msdata);
            obj.pos = proto_util.readUInt(msdata);
            obj.condition = proto_util.readUInt(msdata);
            obj.full = proto_util.readUInt(msdata);
            obj.item = DataRead_Ex.readLoopUInt(msdata);
            obj.attribute = DataRead_Ex.readLoopUInt2(msdata);
        }
    }
}
