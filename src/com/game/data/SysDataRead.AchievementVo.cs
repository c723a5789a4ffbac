/*
 * Fills a SysAchievementVo field by field from the stream. The reads mix signed and unsigned
 * integers with strings and one list, and each reader must match the stored width.
 */
using System.IO;
using Proto;

namespace com.game.data
{
    public partial class SysDataRead
    {
        public static void ReadSysAchievementVo(SysAchievementVo obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.id = proto_util.readInt(msdata);
            obj.name = proto_util.readString(msdata);
            obj.type = proto_util.readInt(msdata);
            obj.midtype = proto_util.readUInt(msdata);
            obj.subtype = proto_util.readInt(msdata);
            obj.level = proto_util.readInt(msdata);
            obj.condition = proto_util.readInt(msdata);
            // item_reward is the only field here taken through DataRead_Ex instead of a single
            // proto_util read, so its extent on the stream is decided by that helper.
            obj.item_reward = DataRead_Ex.readLoopUInt(msdata);
            obj.reward = proto_util.readInt(msdata);
            obj.dec = proto_util.readString(msdata);
            obj.title = proto_util.readUInt(msdata);
        }
    }
}
