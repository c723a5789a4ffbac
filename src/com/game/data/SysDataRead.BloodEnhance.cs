/*
 * Fills a SysBloodEnhance by reading unikey, then lvl, pos, item, num and full as unsigned values,
 * and then attribute through readLoopUInt2.
 */
using System.IO;
using Proto;

namespace com.game.data
{
    public partial class SysDataRead
    {
        public static void ReadSysBloodEnhance(SysBloodEnhance obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.lvl = proto_util.readUInt(msdata);
            obj.pos = proto_util.readUInt(msdata);
            obj.item = proto_util.readUInt(msdata);
            obj.num = proto_util.readUInt(msdata);
            obj.full = proto_util.readUInt(msdata);
            obj.attribute = DataRead_Ex.readLoopUInt2(msdata);
        }
    }
}
