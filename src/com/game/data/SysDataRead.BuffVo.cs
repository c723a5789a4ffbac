/*
 * Fills a SysBuffVo by reading twenty-three fields in the stream's order. It uses the widest mix
 * of readers in these records: signed and unsigned integers, strings, booleans, two DataRead_Ex
 * lists and one unsigned long. Each reader must match the stored type, because a wrong width
 * misaligns every later field.
 */
using System.IO;
using Proto;

namespace com.game.data
{
    public partial class SysDataRead
    {
        public static void ReadSysBuffVo(SysBuffVo obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.id = proto_util.readInt(msdata);
            obj.name = proto_util.readString(msdata);
            obj.desc = proto_util.readString(msdata);
            obj.lvl = proto_util.readInt(msdata);
            // is_debuff is read through readBool, as are dead_remove, show and can_turn below.
            obj.is_debuff = proto_util.readBool(msdata);
            obj.type = proto_util.readInt(msdata);
            // valueArray uses the signed readLoopInt2 helper, while buff_trigger uses the unsigned
            // list helper.
            obj.valueArray = DataRead_Ex.readLoopInt2(msdata);
            obj.last_type = proto_util.readInt(msdata);
            obj.last_val = proto_util.readInt(msdata);
            obj.last_val_pet = proto_util.readInt(msdata);
            obj.last_interval = proto_util.readInt(msdata);
            obj.dead_remove = proto_util.readBool(msdata);
            obj.res = proto_util.readInt(msdata);
            obj.show = proto_util.readBool(msdata);
            obj.effect = proto_util.readInt(msdata);
            obj.eff_position = proto_util.readInt(msdata);
            obj.can_turn = proto_util.readBool(msdata);
            obj.target = proto_util.readInt(msdata);
            obj.state_perform = proto_util.readInt(msdata);
            obj.ui = proto_util.readUInt(msdata);
            obj.buff_trigger = DataRead_Ex.readLoopUInt(msdata);
            // vs_special is the only field read with readULong, as the final value of the record.
            obj.vs_special = proto_util.readULong(msdata);
        }
    }
}
