/*
 * Fills a SysBloodEquipEchange by reading unikey, id and then the exchange list through
 * DataRead_Ex.
 */
using System.IO;
using Proto;

namespace com.game.data
{
    public partial class SysDataRead
    {
        public static void ReadSysBloodEquipEchange(SysBloodEquipEchange obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.id = proto_util.readUInt(msdata);
            obj.exchange = DataRead_Ex.readLoopUInt(msdata);
        }
    }
}
