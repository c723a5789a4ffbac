/*
 * Fills a SysBossFight by reading eighteen fields in a fixed order. Unsigned scalars and strings
 * are mixed with signed and unsigned lists and rank_reward data. The read order must match the
 * stream layout exactly.
 */
using System.IO;
using Proto;

namespace com.game.data
{
    public partial class SysDataRead
    {
        public static void ReadSysBossFight(SysBossFight obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.monster = proto_util.readUInt(msdata);
            obj.group = proto_util.readUInt(msdata);
            obj.floor = proto_util.readUInt(msdata);
            obj.enter = proto_util.readUInt(msdata);
            obj.score = proto_util.readUInt(msdata);
            obj.map = proto_util.readUInt(msdata);
            obj.name = proto_util.readString(msdata);
            // coordinate is read through the signed list helper, the only signed read in this
            // record.
            obj.coordinate = DataRead_Ex.readLoopInt(msdata);
            // time is stored as a string here, unlike the numeric time fields in other records.
            obj.time = proto_util.readString(msdata);
            obj.rank_reward = DataRead_Ex.readLoopUInt2(msdata);
            obj.show_reward = DataRead_Ex.readLoopUInt(msdata);
            obj.show_reward2 = DataRead_Ex.readLoopUInt(msdata);
            obj.show_reward3 = DataRead_Ex.readLoopUInt(msdata);
            obj.rank_show = DataRead_Ex.readLoopUInt(msdata);
            obj.showsize = proto_util.readUInt(msdata);
            obj.towards = proto_util.readUInt(msdata);
            obj.boss_place = proto_util.readString(msdata);
        }
    }
}
