/*
 * Fills a SysBabelTowerReward by reading unikey and id, then a rank list and reward data through
 * DataRead_Ex.
 */
using System.IO;
using Proto;

namespace com.game.data
{
    public partial class SysDataRead
    {
        public static void ReadSysBabelTowerReward(SysBabelTowerReward obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.id = proto_util.readUInt(msdata);
            obj.rank = DataRead_Ex.readLoopUInt(msdata);
            obj.reward = DataRead_Ex.readLoopUInt2(msdata);
        }
    }
}
