using System.IO;
using com.game;
using com.game.module.test;
using com.net.interfaces;
using Com.Game.Module.LevelingPlace;
using Proto;

namespace Com.Game.Module.HangUp
{
    /// <summary>
    /// The dungeon hang-up (auto-fight) requests: 8_80 asks for the hang-up info, 8_82 for how
    /// many players hang up on a map. Each reply (8_80, 8_81 result, 8_82) goes to HangUpMode; the
    /// hang-up info, which the server also pushes with the hero's state, is the levelling place's
    /// too (LevelingPlaceMode.Levelmsg: its time left).
    /// </summary>
    public class HangUpControl : BaseControl<HangUpControl>
    {
        protected override void NetListener()
        {
            // 2128 to 2130 equal 8 * 256 + 80 to 82, matching the handler suffixes.
            AppNet.main.addCMD(2128u, Fun_8_80);
            AppNet.main.addCMD(2129u, Fun_8_81);
            AppNet.main.addCMD(2130u, Fun_8_82);
        }

        public void Sen_8_80()
        {
            MemoryStream ms = Module_8.write_8_80();
            AppNet.gameNet.send(ms);
        }

        public void Sen_8_82(uint mapId)
        {
            MemoryStream ms = Module_8.write_8_82(mapId);
            AppNet.gameNet.send(ms);
        }

        private void Fun_8_80(INetData data)
        {
            DungeonHookMsg_8_80 msg = new DungeonHookMsg_8_80();
            msg.read(data.GetMemoryStream());
            Singleton<LevelingPlaceMode>.Instance.Levelmsg = msg;
            Singleton<HangUpMode>.Instance.UpdateInfo(msg);
        }

        private void Fun_8_81(INetData data)
        {
            DungeonHookResultMsg_8_81 msg = new DungeonHookResultMsg_8_81();
            msg.read(data.GetMemoryStream());
            Singleton<HangUpMode>.Instance.UpdateResult(msg);
        }

        private void Fun_8_82(INetData data)
        {
            DungeonHookRoleMsg_8_82 msg = new DungeonHookRoleMsg_8_82();
            msg.read(data.GetMemoryStream());
            Singleton<HangUpMode>.Instance.UpdateHangUpRoleCount(msg);
        }
    }
}
