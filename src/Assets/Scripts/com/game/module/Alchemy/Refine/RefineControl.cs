/*
 * Relays the refine module's server traffic. NetListener binds three module-14 reply codes to
 * handlers, and the public request methods write a module-14 message into a stream and send it on
 * the game connection. Each reply is parsed from the packet's memory stream. A non-zero code is
 * shown through ErrorCodeManager, while successful refine and add-rate replies go to the
 * RefineMode singleton, which notifies its listeners.
 */
using System.IO;
using com.game;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using com.net;
using com.net.interfaces;
using Proto;
using UnityEngine;


namespace Assets.Scripts.com.game.module.Alchemy.Refine
{
    class RefineControl : BaseControl<RefineControl>
    {
        public RefineControl()
        {
        }

        /// <summary>
        /// 注册监听方法(可根据模块自定义)
        /// </summary>
        protected override void NetListener()
        {
            // The handler names follow the message numbers: 14_3 is the refine reply, 14_35 the
            // add-rate list and 14_46 the upgrade reply.
            AppNet.main.addCMD((int)Module_14.RECEIVE_SMELT_REFINE, FUN_14_3);
            AppNet.main.addCMD((int)Module_14.RECEIVE_REFINE_ADD_RATE, FUN_14_35);
            AppNet.main.addCMD((int)Module_14.RECEIVE_SMELT_UPGRADE_REFINE, FUN_14_46);
        }
        private void FUN_14_46(INetData data)
        {
            SmeltUpgradeRefineMsg_14_46 msg = new SmeltUpgradeRefineMsg_14_46();
            msg.read(data.GetMemoryStream());
            // Only failures are acted on here; a successful upgrade reply updates no mode.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }
        /// <summary>
        /// 获取附加概率列表
        /// </summary>
        public void GetAddRateList()
        {
            var stream = Module_14.write_14_35();
            AppNet.gameNet.send(stream);
        }
        private void FUN_14_35(INetData receiveData)
        {
            SmeltRefineAddRateMsg_14_35 msg = new SmeltRefineAddRateMsg_14_35();
            msg.read(receiveData.GetMemoryStream());
            // The received list replaces any earlier one in RefineMode.
            Singleton<RefineMode>.Instance.UpdateAddRateList(msg.list);
        }
        private void FUN_14_3(INetData data)
        {
            SmeltRefineMsg_14_3 msg = new SmeltRefineMsg_14_3();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                // On success the alchemy mode is notified with code 1 before the refine mode
                // passes the whole reply on to its listeners.
                Singleton<AlchemyMode>.Instance.DataUpdate(1);
                Singleton<RefineMode>.Instance.UpdateRefineInfo(msg);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
                // Any error also clears RefineView's auto flag, so automatic refining is switched
                // off after a failed attempt.
                Singleton<RefineView>.Instance.m_isAuto=false;
            }
        }
        /// <summary>
        /// 精修装备
        /// </summary>
        /// <param name="pos">要精修的装备位置</param>
        public void Request14_3( byte pos)
        {
            MemoryStream stream = Module_14.write_14_3(pos);
            AppNet.gameNet.send(stream);
        }
        /// <summary>
        /// 进阶精修
        /// </summary>
        /// <param name="pos">背包中一个位置</param>
        public void Request14_46(byte pos)
        {
            MemoryStream stream = Module_14.write_14_46(pos);
            AppNet.gameNet.send(stream);
        }
        private Vector3 vec = new Vector3(0, 0.3F, 0);
    }

}
