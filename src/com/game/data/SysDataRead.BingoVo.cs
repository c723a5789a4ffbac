/*
 * Fills a SysBingoVo by reading unikey, id, a cost list and guide_id, in stream order.
 */
using System.IO;
using Proto;

namespace com.game.data
{
    public partial class SysDataRead
    {
        public static void ReadSysBingoVo(SysBingoVo obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.id = proto_util.readUInt(msdata);
            obj.cost = DataRead_Ex.readLoopUInt(msdata);
            obj.guide_id = proto_util.readUInt(msdata);
        }
    }
}
