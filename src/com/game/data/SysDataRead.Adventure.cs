/*
 * Fills a SysAdventure from the stream, reading scalar ids around one list and three reward
 * groups.
 */
using System.IO;
using Proto;

namespace com.game.data
{
    public partial class SysDataRead
    {
        public static void ReadSysAdventure(SysAdventure obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.id = proto_util.readUInt(msdata);
            obj.order = proto_util.readUInt(msdata);
            obj.map_id = proto_util.readUInt(msdata);
            obj.term = DataRead_Ex.readLoopUInt(msdata);
            // The three reward fields use the same helper one after another, so they are told
            // apart only by their position in the stream.
            obj.reward_1 = DataRead_Ex.readLoopUInt2(msdata);
            obj.reward_2 = DataRead_Ex.readLoopUInt2(msdata);
            obj.reward_3 = DataRead_Ex.readLoopUInt2(msdata);
            obj.unlock = proto_util.readUInt(msdata);
        }
    }
}
