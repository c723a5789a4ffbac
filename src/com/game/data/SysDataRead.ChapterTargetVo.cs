/*
 * Fills a SysChapterTargetVo by reading identifiers, desc and sort fields, then condition,
 * progress and lvl, then goods, gotype and task_limit through DataRead_Ex, and vip_show as the
 * final string.
 */
using System.IO;
using Proto;

namespace com.game.data
{
    public partial class SysDataRead
    {
        public static void ReadSysChapterTargetVo(SysChapterTargetVo obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.id = proto_util.readUInt(msdata);
            obj.chapter = proto_util.readUInt(msdata);
            obj.desc = proto_util.readString(msdata);
            obj.type = proto_util.readUInt(msdata);
            obj.sort = proto_util.readUInt(msdata);
            obj.condition = DataRead_Ex.readLoopUInt(msdata);
            obj.progress = proto_util.readUInt(msdata);
            obj.lvl = proto_util.readUInt(msdata);
            obj.goods = DataRead_Ex.readLoopUInt2(msdata);
            obj.gotype = DataRead_Ex.readLoopUInt(msdata);
            obj.task_limit = DataRead_Ex.readLoopUInt(msdata);
            obj.vip_show = proto_util.readString(msdata);
        }
    }
}
