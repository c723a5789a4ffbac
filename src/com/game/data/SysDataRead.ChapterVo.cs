/*
 * Fills a SysChapterVo by reading chapter and task range values, reward data, movie ids and
 * several strings. The reads run in the stream's order and must stay in that sequence.
 */
using System.IO;
using Proto;

namespace com.game.data
{
    public partial class SysDataRead
    {
        public static void ReadSysChapterVo(SysChapterVo obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.chapter = proto_util.readUInt(msdata);
            obj.task_start = proto_util.readUInt(msdata);
            obj.task_end = proto_util.readUInt(msdata);
            obj.reward_type = proto_util.readUInt(msdata);
            obj.reward = DataRead_Ex.readLoopUInt(msdata);
            // reward_name and reward_desc are the only fields read with readLoopString, and they
            // sit directly after the reward list.
            obj.reward_name = DataRead_Ex.readLoopString(msdata);
            obj.reward_desc = DataRead_Ex.readLoopString(msdata);
            obj.movie = DataRead_Ex.readLoopUInt(msdata);
            obj.name = proto_util.readString(msdata);
            obj.map = proto_util.readString(msdata);
            obj.map_id = proto_util.readUInt(msdata);
            obj.monster = proto_util.readUInt(msdata);
            obj.task_desc = proto_util.readString(msdata);
            obj.task_icon = proto_util.readString(msdata);
            obj.changejobicon = proto_util.readString(msdata);
        }
    }
}
