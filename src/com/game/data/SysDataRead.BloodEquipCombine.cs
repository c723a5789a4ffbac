/*
 * Fills a SysBloodEquipCombine from the stream. It reads identifiers and names first, then target
 * data, formula and cost, and ends with the unsigned chance.
 */
using System.IO;
using Proto;

namespace com.game.data
{
    public partial class SysDataRead
    {
        public static void ReadSysBloodEquipCombine(SysBloodEquipCombine obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.id = proto_util.readUInt(msdata);
            obj.type = proto_util.readUInt(msdata);
            obj.subtype = proto_util.readUInt(msdata);
            obj.subtype_name = proto_util.readString(msdata);
            obj.job = proto_util.readUInt(msdata);
            obj.target = DataRead_Ex.readLoopUInt(msdata);
            obj.target_quality = proto_util.readUInt(msdata);
            obj.target_name = proto_util.readString(msdata);
            // formula and cost use different DataRead_Ex helpers, so swapping the helpers would
            // misread both fields and every field after them.
            obj.formula = DataRead_Ex.readLoopUInt2(msdata);
            obj.cost = DataRead_Ex.readLoopUInt(msdata);
            obj.chance = proto_util.readUInt(msdata);
        }
    }
}
