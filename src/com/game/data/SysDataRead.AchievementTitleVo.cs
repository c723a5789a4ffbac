/*
 * Fills a SysAchievementTitleVo from a binary stream by reading seven fields in a fixed order. The
 * order of the reads is the record layout, so moving one read shifts every value after it.
 */
using System.IO;
using Proto;

namespace com.game.data
{
    public partial class SysDataRead
    {
        public static void ReadSysAchievementTitleVo(SysAchievementTitleVo obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.lvl = proto_util.readUInt(msdata);
            obj.achievement = proto_util.readUInt(msdata);
            obj.title_name = proto_util.readString(msdata);
            obj.color = proto_util.readInt(msdata);
            obj.res_id = proto_util.readUInt(msdata);
            obj.att = DataRead_Ex.readLoopUInt2(msdata);
        }
    }
}
