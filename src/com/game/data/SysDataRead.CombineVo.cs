/*
 * Fills a SysCombineVo from the stream. Its read sequence mirrors ReadSysBloodEquipCombine except
 * for two extras: lvl_limit after job, and a limit list at the end. Those two positions must be
 * kept, or every later field is misread.
 */
using System.IO;
using Proto;

namespace com.game.data
{
    public partial class SysDataRead
    {
        public static void ReadSysCombineVo(SysCombineVo obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.id = proto_util.readUInt(msdata);
            obj.type = proto_util.readUInt(msdata);
            obj.subtype = proto_util.readUInt(msdata);
            obj.subtype_name = proto_util.readString(msdata);
            obj.job = proto_util.readUInt(msdata);
            obj.lvl_limit = proto_util.readUInt(msdata);
            obj.target = DataRead_Ex.readLoopUInt(msdata);
            obj.target_quality = proto_util.readUInt(msdata);
            obj.target_name = proto_util.readString(msdata);
            obj.formula = DataRead_Ex.readLoopUInt2(msdata);
            obj.cost = DataRead_Ex.readLoopUInt(msdata);
            obj.chance = proto_util.readUInt(msdata);
            obj.limit = DataRead_Ex.readLoopUInt(msdata);
        }
    }
}
