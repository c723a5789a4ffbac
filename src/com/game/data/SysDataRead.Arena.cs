/*
 * Fills a SysArena by reading unikey and id, then alternating a DataRead_Ex list with an unsigned
 * scalar, in that fixed order.
 */
using System.IO;
using Proto;

namespace com.game.data
{
    public partial class SysDataRead
    {
        public static void ReadSysArena(SysArena obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.id = proto_util.readUInt(msdata);
            obj.rank = DataRead_Ex.readLoopUInt(msdata);
            obj.robot = proto_util.readUInt(msdata);
            obj.robot_pet = DataRead_Ex.readLoopUInt(msdata);
        }
    }
}
