/*
 * Fills a SysArenaRank by reading its ten fields in stream order, all unsigned integers apart from
 * two strings.
 */
using System.IO;
using Proto;

namespace com.game.data
{
    public partial class SysDataRead
    {
        public static void ReadSysArenaRank(SysArenaRank obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.id = proto_util.readUInt(msdata);
            obj.name = proto_util.readString(msdata);
            // icon is read as a string here, unlike the numeric icon fields in some other records.
            obj.icon = proto_util.readString(msdata);
            obj.rank_score = proto_util.readUInt(msdata);
            obj.win_point = proto_util.readUInt(msdata);
            obj.lose_point = proto_util.readUInt(msdata);
            obj.single_award_win = proto_util.readUInt(msdata);
            obj.single_award_lose = proto_util.readUInt(msdata);
            obj.daily_award = proto_util.readUInt(msdata);
        }
    }
}
