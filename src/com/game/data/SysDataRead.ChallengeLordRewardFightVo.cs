using System.IO;
using Proto;

namespace com.game.data
{
    public partial class SysDataRead
    {
        /// <summary>
        /// Fills a SysChallengeLordRewardFightVo by reading unikey and id, then damage and reward
        /// lists through DataRead_Ex.
        /// </summary>
        public static void ReadSysChallengeLordRewardFightVo(SysChallengeLordRewardFightVo obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.id = proto_util.readUInt(msdata);
            obj.damage = DataRead_Ex.readLoopUInt(msdata);
            obj.reward = DataRead_Ex.readLoopUInt(msdata);
        }
    }
}
