/*
 * Registers handlers for the challenge-the-lords server messages and sends this feature's
 * requests. Each handler reads its packet from the incoming memory stream. It then hands the
 * result to the model singleton, the view singleton or the message popup. Model updates reach the
 * views through the model's data-update events. Rank info, inspire and scene-entry requests are
 * written by module helpers and sent over the game connection. The handlers registered in
 * NetListener only run after that method has been called.
 */
using System.IO;
using com.game.manager;
using Com.Game.Module.Arena;
using UnityEngine;
using com.game;
using com.game.module.map;
using com.game.module.Task;
using com.game.Public.Message;
using Proto;
using com.net;
using com.u3d.bases.consts;
using com.net.interfaces;
using com.game.module.test;
using Com.Game.Module.Guild;
using com.game.module;
using System.Collections.Generic;
using com.game.vo;

namespace Assets.Scripts.com.game.module.ChallengeTheLords
{
    class ChallengeTheLordsControl : BaseControl<ChallengeTheLordsControl>
    {
        protected override void NetListener()
        {
            base.NetListener();
            // The base registration runs first; each command id below is bound to one handler
            // method.
            AppNet.main.addCMD(32513u, this.Func_127_1);
            AppNet.main.addCMD(32521u, this.Func_127_9);
            AppNet.main.addCMD(32519u, this.Func_127_7);
            AppNet.main.addCMD(32523u, this.Func_127_11);
            AppNet.main.addCMD(32524u, this.Func_127_12);
        }

        void Func_127_12(INetData receiveData)
        {
            ChallengeLordRoleHurtMsg_127_12 packet = new ChallengeLordRoleHurtMsg_127_12();
            packet.read(receiveData.GetMemoryStream());
            // Damage packets go straight to the view without touching the model cache.
            Singleton<ChallengeTheLordsView>.Instance.HurtBoss(packet);
        }
        public void EnterChallengeScene()
        {
            MemoryStream stream = Module_4.write_4_1(12001u, 0, 0, 0u);
            AppNet.gameNet.send(stream);
        }

        private void Func_127_11(INetData receiveData)
        {
            // Replaces the guild red-point list with a new empty one whenever this message
            // arrives; the packet body is not read.
            Singleton<GuildMode>.Instance.RedPoints = new List<ushort>();
        }

        private void Func_127_7(INetData receiveData)
        {
            ChallengeLordFightResultMsg_127_7 rs = new ChallengeLordFightResultMsg_127_7();
            rs.read(receiveData.GetMemoryStream());
            // The score is copied into a local so the delayed callback below still has it after
            // the handler returns.
            var score = rs.score;
            // Inside the boss instance the result is only cached, and the model shows it later
            // through TryShow127_7Award; outside it the rewards are shown at once.
            if (MapParser.Instance.isChallengeBoss)//副本里
            {
                Singleton<ChallengeTheLordsModel>.Instance.Update_127_7(rs);

            }
            else//野外
            {
                for (int i = 0; i < rs.reward.Count; i++) {
                    Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addOneGoods(rs.reward[i].id, rs.reward[i].count, rs.reward[i].bind, false, false);
                }
                // Item lines are queued first, and the completion line with the score is added 1.5
                // seconds later.
                vp_Timer.In(1.5f, delegate
                {
                    Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addComplete(false,false,string.Format("获得{0}积分", score));
                });
            }
        }

        private void Func_127_9(INetData receiveData)
        {
            ChallengeLordStimulateMsg_127_9 packet = new ChallengeLordStimulateMsg_127_9();
            packet.read(receiveData.GetMemoryStream());
            // A code of 0 means success; any other code is looked up in the error table and shown
            // as a fast message.
            if (packet.code == 0)
            {
                Singleton<ChallengeTheLordsModel>.Instance.UpdateMsg_127_9(packet);
                MessageManager.Show("鼓舞成功", MessageManager.ShowType.NORMAL);
            }
            else {
                MessageManager.Show(BaseDataMgr.instance.GetErrorCodeVo(packet.code).desc, MessageManager.ShowType.FAST);
            }
        }

        private void Func_127_1(INetData receiveData)
        {
            ChallengeLordInfoMsg_127_1 packet = new ChallengeLordInfoMsg_127_1();
            packet.read(receiveData.GetMemoryStream());
            if (packet.code == 0)
            {
                Singleton<ChallengeTheLordsModel>.Instance.UpdateRankInfo(packet);
            }
            else {
                // On failure the error text is shown and the lords view is closed, so the view
                // never stays open without rank data.
                MessageManager.Show(BaseDataMgr.instance.GetErrorCodeVo(packet.code).desc, MessageManager.ShowType.FAST);
                Singleton<ChallengeTheLordsView>.Instance.CloseView();
            }
        }

        private uint m_type = 1;
        public void GetRankInfo(uint type=1)
        {
            // The type is only kept in m_type; write_127_1 takes no arguments.
            m_type = type;
            MemoryStream stream = Module_127.write_127_1();
            AppNet.gameNet.send(stream);
        }

        public void SendInspireInfo()
        {
            MemoryStream stream = Module_127.write_127_9();
            AppNet.gameNet.send(stream);
        }
    }
}
