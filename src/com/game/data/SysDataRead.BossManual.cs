/*
 * Fills a SysBossManual from the stream, reading identifiers, type_name, color, item and lvl, then
 * attribute and exp data, resource_id and the name string last.
 */
using System.IO;
using Proto;

namespace com.game.data
{
    public partial class SysDataRead
    {
        public static void ReadSysBossManual(SysBossManual obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.id = proto_util.readUInt(msdata);
            obj.type = proto_util.readUInt(msdata);
            obj.type_name = proto_util.readString(msdata);
            obj.color = proto_util.readUInt(msdata);
            obj.item = proto_util.readUInt(msdata);
            obj.lvl = proto_util.readUInt(msdata);
            // attr is read through readLoopUInt3, a different helper from the readLoopUInt2 used
            // for attributes in most other records.
            obj.attr = DataRead_Ex.readLoopUInt3(msdata);
            obj.exp = DataRead_Ex.readLoopUInt(msdata);
            obj.resource_id = proto_util.readUInt(msdata);
            obj.name = proto_util.readString(msdata);
        }
    }
}
