using System.IO;
using Proto;

namespace com.game.data
{
    public partial class SysDataRead
    {
        /// <summary>
        /// Fills a SysChallengeLordRewardGuildVo by reading unikey and id, then three DataRead_Ex
        /// lists: rank, reward and reward_show.
        /// </summary>
        public static void ReadSysChallengeLordRewardGuildVo(SysChallengeLordRewardGuildVo obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.id = proto_util.readUInt(msdata);
            obj.rank = DataRead_Ex.readLoopUInt(msdata);
            obj.reward = DataRead_Ex.readLoopUInt(msdata);
            obj.reward_show = DataRead_Ex.readLoopUInt(msdata);
        }
    }
}
