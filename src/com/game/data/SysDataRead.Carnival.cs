/*
 * Fills a SysCarnival from the stream. It reads identifiers, desc and ordering fields first, then
 * the condition list, progress, the goods list, and stars and turning last.
 */
using System.IO;
using Proto;

namespace com.game.data
{
    public partial class SysDataRead
    {
        public static void ReadSysCarnival(SysCarnival obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.id = proto_util.readUInt(msdata);
            obj.desc = proto_util.readString(msdata);
            obj.type = proto_util.readUInt(msdata);
            obj.days = proto_util.readUInt(msdata);
            obj.sort = proto_util.readUInt(msdata);
            obj.condition = DataRead_Ex.readLoopUInt(msdata);
            obj.progress = proto_util.readUInt(msdata);
            obj.goods = DataRead_Ex.readLoopUInt(msdata);
            obj.stars = proto_util.readUInt(msdata);
            obj.turning = proto_util.readUInt(msdata);
        }
    }
}
