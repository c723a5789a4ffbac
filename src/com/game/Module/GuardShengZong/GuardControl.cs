/*
 * Receives the server's defend-dungeon messages 8_33 to 8_36 and forwards their contents to the
 * model that owns each one; it sends nothing itself.
 */
using UnityEngine;
using com.game;
using com.game.module.test;
using Proto;
using com.game.Public.Message;
using com.net;
using Com.Game.Module.GuardShengZong;
using com.game.module.fight.vo;
using com.net.interfaces;
using Com.Game.Module.FiveRefine;
using Assets.Scripts.com.game.module.Mall;
using Assets.Scripts.com.game.module.DungeonTeam;
using com.game.vo;
namespace Com.Game.Module.GuardShengZong
{
    /// <summary>
    /// 守护圣宗
    /// </summary>
    public class GuardControl : BaseControl<GuardControl>
    {
        public GuardControl() { }

        protected override void NetListener()
        {            
            // Command numbers are module * 256 + message: 8 * 256 + 33 = 2081, up to 2084 for
            // 8_36.
            AppNet.main.addCMD(2081u, this.Fun_8_33);
            AppNet.main.addCMD(2082u, this.Fun_8_34);
            AppNet.main.addCMD(2083u, this.Fun_8_35);
            AppNet.main.addCMD(2084u, this.Fun_8_36);
        }

        //8-33
        private void Fun_8_33(INetData data)
        {
            DungeonDefendGuildInfoMsg_8_33 msg = new DungeonDefendGuildInfoMsg_8_33();
            msg.read(data.GetMemoryStream());
            // Total and used entry counts are passed on as they arrive, with no code check.
            Singleton<GuardMode>.Instance.UpdateGuardCopyInfo(msg.totalTimes, msg.useTimes);
        }

        //8-34
        private void Fun_8_34(INetData data)
        {
            
            DungeonDefendGuildTeammateListMsg_8_34 msg = new DungeonDefendGuildTeammateListMsg_8_34();
            msg.read(data.GetMemoryStream());
            // Teammate page data is applied only on code 0; any other code shows its error text
            // instead.
            if (msg.code == 0)
            {
                Singleton<GuardMode>.Instance.UpdateGuardTeammateInfo(msg.page, msg.pageSum, msg.list);
            }
            else{
                ErrorCodeManager.ShowError(msg.code);
            }
            // bApplying is cleared after success and failure alike, so a new page request can
            // follow any reply.
            Singleton<GuardMode>.Instance.bApplying = false;
        }

        //8-35
        private void Fun_8_35(INetData data)
        {
            DungeonDefendGuildEnterMsg_8_35 msg = new DungeonDefendGuildEnterMsg_8_35();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                // Teammate attributes are applied only on success code 0.
                Singleton<GuardMode>.Instance.UpdateTeammateAttr(msg.list);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        //8-36
        private void Fun_8_36(INetData data)
        {
            DungeonWaveMsg_8_36 msg = new DungeonWaveMsg_8_36();
            msg.read(data.GetMemoryStream());
            // One wave message serves several map kinds, and the current map picks the receiving
            // model in this order; any other map falls through to FiveRefineMode.
            if (MapParser.Instance.IsGuardMap)
            {
                Singleton<GuardMode>.Instance.UpdateWaveInfo(msg.wave, msg.waveSum);
            }
            else if (MapParser.Instance.isMaterialCopy)
            {
                Singleton<MaterialCopyModel>.Instance.UpdateMateriaWaveNum(msg);
            }
            else if (MapParser.Instance.IsDungeonTeamMap)
            {
                Singleton<DungeonTeamMode>.Instance.UpdateMateriaWaveNum(msg);
            }
            else
            {
                Singleton<FiveRefineMode>.Instance.UpdateWaveInfo(msg.wave, msg.waveSum);
            }
        }
    }
}
