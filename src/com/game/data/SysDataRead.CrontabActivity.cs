/*
 * Fills a SysCrontabActivity by reading twenty-eight fields in the stream's order. The fields
 * cover schedule values, display strings, map and jb lists and news text. It mixes unsigned
 * integers, strings, DataRead_Ex lists, one unsigned byte and two booleans. Every reader must
 * match the stored width, or all later fields come out misaligned.
 */
using System.IO;
using Proto;

namespace com.game.data
{
    public partial class SysDataRead
    {
        public static void ReadSysCrontabActivity(SysCrontabActivity obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            // key is a separate field read right after unikey and before id.
            obj.key = proto_util.readUInt(msdata);
            obj.id = proto_util.readUInt(msdata);
            obj.name = proto_util.readString(msdata);
            obj.day_special = DataRead_Ex.readLoopUInt(msdata);
            obj.day = proto_util.readUInt(msdata);
            obj.time = DataRead_Ex.readLoopUInt(msdata);
            obj.start_hour = proto_util.readUInt(msdata);
            obj.start_min = proto_util.readUInt(msdata);
            obj.last_time = proto_util.readUInt(msdata);
            obj.turn = proto_util.readUInt(msdata);
            obj.not_show = proto_util.readUInt(msdata);
            obj.instruction = proto_util.readString(msdata);
            obj.icon = proto_util.readString(msdata);
            // color is read as a single unsigned byte, unlike the other numeric scalars in this
            // record.
            obj.color = proto_util.readUByte(msdata);
            obj.rewards = proto_util.readString(msdata);
            obj.des = proto_util.readString(msdata);
            obj.ranks = proto_util.readUInt(msdata);
            obj.map = DataRead_Ex.readLoopUInt(msdata);
            // is_match and is_inter are the only fields here read through readBool.
            obj.is_match = proto_util.readBool(msdata);
            obj.is_inter = proto_util.readBool(msdata);
            obj.level = proto_util.readUInt(msdata);
            obj.jb = DataRead_Ex.readLoopUInt(msdata);
            obj.hd = proto_util.readUInt(msdata);
            obj.open_des = proto_util.readString(msdata);
            obj.if_show = proto_util.readUInt(msdata);
            obj.shownews_map = proto_util.readString(msdata);
            obj.shownews_words = proto_util.readString(msdata);
        }
    }
}
