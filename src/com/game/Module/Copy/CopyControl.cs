using System.IO;
using com.game;
using com.game.module.test;
using com.net.interfaces;
using Proto;

namespace Com.Game.Module.Copy
{
    /// <summary>
    /// 副本控制. Hands the copy replies to CopyMode / CopyPointMode and opens the copy screens.
    /// </summary>
    public class CopyControl : BaseControl<CopyControl>
    {
        protected override void NetListener()
        {
            // cmd = module*256+sub
            AppNet.main.addCMD(2050, Fun_8_2);   //8-2 关卡信息
            AppNet.main.addCMD(2051, Fun_8_3);   //8-3 分组信息
            AppNet.main.addCMD(2063, Fun_8_15);  //8-15 扫荡结果
            AppNet.main.addCMD(2076, Fun_8_28);  //8-28 星级奖励
            AppNet.main.addCMD(2111, Fun_8_63);  //8-63 次数更新
            AppNet.main.addCMD(2117, Fun_8_69);  //8-69 经验副本次数
            AppNet.main.addCMD(2118, Fun_8_70);  //8-70 经验副本进度
            AppNet.main.addCMD(2121, Fun_8_73);  //8-73 经验副本结算
        }

        private void Fun_8_2(INetData data)
        {
            DungeonMapInfoMsg_8_2 msg = new DungeonMapInfoMsg_8_2();
            msg.read(data.GetMemoryStream());
            Singleton<CopyPointMode>.Instance.UpdatePointInfo(msg.info);
        }

        /// <summary>
        /// Every group's info: the material copies keep it by their type.
        /// </summary>
        private void Fun_8_3(INetData data)
        {
            DungeonGroupInfoMsg_8_3 msg = new DungeonGroupInfoMsg_8_3();
            msg.read(data.GetMemoryStream());
            Singleton<MaterialCopyModel>.Instance.UpdateMaterialInfo(msg);
        }

        private void Fun_8_15(INetData data)
        {
            DungeonMopUpMsg_8_15 msg = new DungeonMopUpMsg_8_15();
            msg.read(data.GetMemoryStream());
            Singleton<CopyPointMode>.Instance.UpdateFastFight(msg);
        }

        private void Fun_8_28(INetData data)
        {
            DungeonAllstarsInfoMsg_8_28 msg = new DungeonAllstarsInfoMsg_8_28();
            msg.read(data.GetMemoryStream());
            Singleton<CopyMode>.Instance.UpdateAllstarsReward(msg);
        }

        private void Fun_8_63(INetData data)
        {
            DungeonBuyEnterCountMsg_8_63 msg = new DungeonBuyEnterCountMsg_8_63();
            msg.read(data.GetMemoryStream());
            Singleton<CopyPointMode>.Instance.UpdateEnterCount(msg);
            Singleton<MaterialCopyModel>.Instance.UpdateCopyCountInfo(msg);
        }

        private void Fun_8_69(INetData data)
        {
            DungeonExpDungeonInfoMsg_8_69 msg = new DungeonExpDungeonInfoMsg_8_69();
            msg.read(data.GetMemoryStream());
            Singleton<CopyMode>.Instance.UpdateExpCopyInfo(msg);
        }

        private void Fun_8_70(INetData data)
        {
            DungeonExpDungeonProgressMsg_8_70 msg = new DungeonExpDungeonProgressMsg_8_70();
            msg.read(data.GetMemoryStream());
            Singleton<CopyMode>.Instance.UpdateExpCopyProgress(msg);
        }

        private void Fun_8_73(INetData data)
        {
            DungeonExpDungeonResultMsg_8_73 msg = new DungeonExpDungeonResultMsg_8_73();
            msg.read(data.GetMemoryStream());
            Singleton<CopyMode>.Instance.UpdateExpCopySuccess(msg);
        }

        /// <summary>
        /// 请求经验副本次数
        /// </summary>
        public void Request_8_69()
        {
            AppNet.gameNet.send(Module_8.write_8_69());
        }

        /// <summary>
        /// 请求经验副本结算
        /// </summary>
        public void Request_8_73()
        {
            AppNet.gameNet.send(Module_8.write_8_73());
        }

        /// <summary>
        /// Opens the copy screen on a stage (task "fb" and the last copy fought). isRun: the player
        /// goes there by the copy screen; showArrow points at the stage.
        /// </summary>
        public void RunAndOpenCopy(uint copyId, bool isRun = true, bool showArrow = true)
        {
            Singleton<CopyMode>.Instance.IsRunOpenCopy = isRun;
            Singleton<CopyPointMode>.Instance.selectedCopyPoint = copyId;
            Singleton<CopyView>.Instance.OpenCopyPointView(copyId, showArrow);
        }

        /// <summary>
        /// Opens the copy screen on a kind of copy; the difficulties open their own list, every
        /// other kind the normal one.
        /// </summary>
        public void RunAndOpenCopy(CopyType copyType)
        {
            Singleton<CopyMode>.Instance.IsRunOpenCopy = true;
            if (copyType == CopyType.Elite || copyType == CopyType.Hard)
            {
                Singleton<CopyView>.Instance.OpenCopyPointView(copyType);
            }
            else
            {
                Singleton<CopyView>.Instance.OpenCopyPointView(CopyType.Common);
            }
        }

        public void OpenCopyDetailsView(uint copyId)
        {
            Singleton<CopyView>.Instance.OpenCopyDetailsView(copyId);
        }

        /// <summary>
        /// 副本失败: type 1 guard copy lost, 2 the player died.
        /// </summary>
        public void OpenCopyFailView(int type, int param = 0)
        {
            Singleton<CopyFailView>.Instance.OpenView(type, param);
        }
    }
}
