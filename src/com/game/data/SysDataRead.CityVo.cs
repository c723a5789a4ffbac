/*
 * Fills a SysCityVo by reading unikey and id, lvl as a single unsigned byte, then name and the sub
 * list.
 */
using System.IO;
using Proto;

namespace com.game.data
{
    public partial class SysDataRead
    {
        public static void ReadSysCityVo(SysCityVo obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.id = proto_util.readUInt(msdata);
            obj.lvl = proto_util.readUByte(msdata);
            obj.name = proto_util.readString(msdata);
            obj.sub = DataRead_Ex.readLoopUInt(msdata);
        }
    }
}
