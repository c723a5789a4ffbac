/*
 * Fills a SysBabelTower by reading unikey, map and layer as scalars, then task and reward through
 * two different DataRead_Ex helpers.
 */
using System.IO;
using Proto;

namespace com.game.data
{
    public partial class SysDataRead
    {
        public static void ReadSysBabelTower(SysBabelTower obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.map = proto_util.readUInt(msdata);
            obj.layer = proto_util.readUInt(msdata);
            obj.task = DataRead_Ex.readLoopUInt(msdata);
            obj.reward = DataRead_Ex.readLoopUInt2(msdata);
        }
    }
}
