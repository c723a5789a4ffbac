/*
 * Fills a SysBloodTalentSkill field by field from the stream. Numeric scalars are unsigned, name
 * is the only string, and item and attribute are read through DataRead_Ex.
 */
using System.IO;
using Proto;

namespace com.game.data
{
    public partial class SysDataRead
    {
        public static void ReadSysBloodTalentSkill(SysBloodTalentSkill obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.type = proto_util.readUInt(msdata);
            obj.id = proto_util.readUInt(msdata);
            obj.level = proto_util.readUInt(msdata);
            obj.blood = proto_util.readUInt(msdata);
            obj.item = DataRead_Ex.readLoopUInt(msdata);
            obj.way = proto_util.readUInt(msdata);
            obj.way_2 = proto_util.readUInt(msdata);
            obj.icon = proto_util.readUInt(msdata);
            obj.name = proto_util.readString(msdata);
            obj.skill = proto_util.readUInt(msdata);
            // item_2 is a single unsigned value, whereas item was read as a DataRead_Ex list.
            obj.item_2 = proto_util.readUInt(msdata);
            obj.exp = proto_util.readUInt(msdata);
            obj.attribute = DataRead_Ex.readLoopUInt2(msdata);
        }
    }
}
