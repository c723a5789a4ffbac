/*
 * Fills one daily activity dungeon record from the stream in a fixed order: unikey, map_id read as
 * a looped field, then need_lvl.
 */
using System.IO;
using Proto;

namespace com.game.data
{
    public partial class SysDataRead
    {
        public static void ReadSysDailyActivityDungeonVo(SysDailyActivityDungeonVo obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.map_id = DataRead_Ex.readLoopUInt(msdata);
            obj.need_lvl = DataRead_Ex.readLoopByte(msdata);
        }

    }
}
