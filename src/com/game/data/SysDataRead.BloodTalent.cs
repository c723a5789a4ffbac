/*
 * Fills a SysBloodTalent by reading scalars, two strings and four DataRead_Ex lists in stream
 * order, and finishes with attribute data.
 */
using System.IO;
using Proto;

namespace com.game.data
{
    public partial class SysDataRead
    {
        public static void ReadSysBloodTalent(SysBloodTalent obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.type = proto_util.readUInt(msdata);
            obj.level = proto_util.readUInt(msdata);
            obj.name = proto_util.readString(msdata);
            obj.icon = proto_util.readString(msdata);
            // pos is read with the signed list helper, while the other lists in this record use
            // the unsigned one.
            obj.pos = DataRead_Ex.readLoopInt(msdata);
            obj.resource_id = DataRead_Ex.readLoopUInt(msdata);
            obj.update = proto_util.readUInt(msdata);
            obj.skill = DataRead_Ex.readLoopUInt(msdata);
            obj.material = DataRead_Ex.readLoopUInt(msdata);
            obj.exp = proto_util.readUInt(msdata);
            obj.attribute = DataRead_Ex.readLoopUInt2(msdata);
        }
    }
}
