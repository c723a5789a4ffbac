/*
 * Fills a SysBossManualSuit by reading unikey, id, type, color, name, lvl and num, then attribute
 * through readLoopUInt2.
 */
using System.IO;
using Proto;

namespace com.game.data
{
    public partial class SysDataRead
    {
        public static void ReadSysBossManualSuit(SysBossManualSuit obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.id = proto_util.readUInt(msdata);
            obj.type = proto_util.readUInt(msdata);
            obj.color = proto_util.readUInt(msdata);
            obj.name = proto_util.readString(msdata);
            obj.lvl = proto_util.readUInt(msdata);
            obj.num = proto_util.readUInt(msdata);
            obj.attribute = DataRead_Ex.readLoopUInt2(msdata);
        }
    }
}
