/*
 * Network bridge for the role title module. NetListener binds each incoming command code to a
 * handler, and each Send method writes a Module_132 request and sends it through AppNet.gameNet.
 * Each handler reads its message from the packet stream and hands it to RoleTitleMode. The
 * title-up, reward and medicine-use replies check code first and show the error for any nonzero
 * value. A successful medicine use sends a new 132_10 request and then calls
 * RoleTitleMode.UpdateUseItem.
 */
using com.game;
using com.game.module.test;
using com.game.Public.Message;
using com.net;
using com.net.interfaces;
using Proto;
using System.Collections.Generic;
using System.IO;

namespace Assets.Scripts.com.game.module.RoleTitle
{
    public class RoleTitleControl : BaseControl<RoleTitleControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD(33793, Fun_132_1);//初始化后端发送数据请求
            AppNet.main.addCMD(33794, Fun_132_2);//升级回包
            AppNet.main.addCMD(33795, Fun_132_3);//奖励回包
            AppNet.main.addCMD(33802, Fun_132_10);
            AppNet.main.addCMD(33803, Fun_132_11);
        }
        //发送初始化数据请求
        public void SendInitRequest()
        {
            MemoryStream ms = Module_132.write_132_1();
            AppNet.gameNet.send(ms);
        }
        /// <summary>
        /// 收到战斗力的回包
        /// </summary>
        /// <param name="data"></param>
        private void Fun_132_1(INetData data)
        {
            FightPointTitleInfoMsg_132_1 msg = new FightPointTitleInfoMsg_132_1();
            msg.read(data.GetMemoryStream());
            RoleTitleMode.Instance.UpdateRoleTitleHhhd(msg);
            // The same message also carries the mysterious-place layer, which is forwarded to
            // MysteriousPlacesMode.
            Singleton<MysteriousPlacesMode>.Instance.UpdateMsg_8_77(msg.mysteriousPlaceLayer);
        }
        /// <summary>
        /// 提升头衔请求
        /// </summary>
        public void SendTitleUpMsg()
        {
            MemoryStream ms = Module_132.write_132_2();
            AppNet.gameNet.send(ms);
        }
        /// <summary>
        /// 头衔提升的回包
        /// </summary>
        /// <param name="data"></param>
        private void Fun_132_2(INetData data)
        {
            FightPointTitleUpMsg_132_2 msg = new FightPointTitleUpMsg_132_2();
            msg.read(data.GetMemoryStream());
            // A code of 0 is success; any other value is shown through ErrorCodeManager, and the
            // mode is not updated.
            if (msg.code == 0)
            {
                if (msg.fightPointTitle == 11) //判断是否升为至尊
                {
                    // All views are closed before the effect is shown, and the title data is still
                    // updated afterwards.
                    ViewManager.CloseAllView();
                    global::com.game.AppMap.Instance.me.ShowRoleXunZhangEffect();
                }
                RoleTitleMode.Instance.UpdateTitleUpInfo(msg);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }
        /// <summary>
        /// 领取奖励的请求
        /// </summary>
        public void SendRewardList(byte type, uint rewardTitle)
        {
            MemoryStream ms = Module_132.write_132_3(type, rewardTitle);
            AppNet.gameNet.send(ms);
        }
        private void Fun_132_3(INetData data)
        {
            FightPointTitleGetRewardMsg_132_3 msg = new FightPointTitleGetRewardMsg_132_3();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                RoleTitleMode.Instance.UpdateRewardInfo(msg);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }
        /// <summary>
        /// 发送战力加成的请求
        /// </summary>
        public void Send_132_10()
        {
            MemoryStream ms = Module_132.write_132_10();
            AppNet.gameNet.send(ms);
        }

        private void Fun_132_10(INetData data)
        {
            FightPointTitleMedicineMsg_132_10 msg = new FightPointTitleMedicineMsg_132_10();
            msg.read(data.GetMemoryStream());
            RoleTitleMode.Instance.UpdateMedicineInfo(msg);
        }

        //使用物品升级
        public void Send_132_11(List<PCustomDataType.PKeyValue> list)
        {
            MemoryStream ms = Module_132.write_132_11(list);

            AppNet.gameNet.send(ms);
        }

        private void Fun_132_11(INetData data)
        {
            FightPointTitleMedicineUseMsg_132_11 msg = new FightPointTitleMedicineUseMsg_132_11();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                // Sends a fresh 132_10 request so that its reply brings updated medicine data,
                // then notifies RoleTitleMode of the use.
                Send_132_10();
                RoleTitleMode.Instance.UpdateUseItem();
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }
    }
}
