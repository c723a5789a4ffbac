/*
 * Sends fishing operations to the server and turns the two fishing replies into FishingMode state
 * changes, which FishingView observes to redraw. Each request carries the trap id of the fishing
 * spot the player stands on. The go-angling reply moves the state to fish, push or none, and the
 * separate hook message moves it to hook.
 */
using Com.Game.Module.CommonNewItemsAlert;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using com.game.cmd;
using com.net.interfaces;
using Proto;

namespace Assets.Scripts.com.game.module.Fishing
{
    public class FishingControl : BaseControl<FishingControl>
    {
        protected override void NetListener()
        {
            global::com.game.AppNet.main.addCMD((ushort)CMD.FISHGOANGLING, Fun_143_1);
            global::com.game.AppNet.main.addCMD((ushort)CMD.FISHHOOK, Fun_143_2);
        }

        /// <summary>
        /// operate is 1 to exit, 2 to cast (value is the mapped rod angle) and 3 to pull (value is
        /// the mapped drag distance), as FishingView calls it. Outside every configured fishing
        /// rectangle nothing is sent and an error toast is shown instead.
        /// </summary>
        public void Send_143_1(ushort operate, ushort value)
        {
            SysFishRod data = Singleton<FishingMode>.Instance.GetCurFishArea();
            if (data != null)
            {
                System.IO.MemoryStream netdata = Module_143.write_143_1((ushort)data.trap, operate, value);
                global::com.game.AppNet.gameNet.send(netdata);
            }
            else
            {
                MessageManager.ShowError("非法钓鱼点");
            }
        }

        /// <summary>
        /// 钓鱼操作回复
        /// </summary>
        /// <param name="data"></param>
        private void Fun_143_1(INetData data)
        {
            FishingGoAnglingMsg_143_1 message = new FishingGoAnglingMsg_143_1();
            message.read(data.GetMemoryStream());
            // On success, fishingStatus picks the next state. 2 starts the waiting phase. 3 queues
            // the rewards and returns to push so the next cast can start. 1 ends fishing. Other
            // values change nothing.
            if (message.code == 0)
            {
                if (message.fishingStatus == 2)//抛钩成功
                {
                    Singleton<FishingMode>.Instance.State = FishState.fish;
                }
                else if (message.fishingStatus == 3)//拉杆成功
                {
                    Singleton<CommonNewItemsAlertView>.Instance.addPKeyValueList(message.rewardList);
                    Singleton<CommonNewItemsAlertView>.Instance.addComplete();
                    Singleton<FishingMode>.Instance.State = FishState.push;
                }
                else if (message.fishingStatus == 1)//退出钓鱼
                {
                    Singleton<FishingMode>.Instance.State = FishState.none;
                }
            }
            else
            {
                // Code 19 also stops auto mode and resets the state, so the auto loop cannot keep
                // resending.
                ErrorCodeManager.ShowError(message.code);
                //没体力
                if (message.code == 19)
                {
                    Singleton<FishingView>.Instance.IsAuto = false;
                    Singleton<FishingMode>.Instance.State = FishState.none;
                    Singleton<GetVigorView>.Instance.OpenView();
                }
            }
        }

        /// <summary>
        /// 钩子状态
        /// </summary>
        /// <param name="data"></param>
        private void Fun_143_2(INetData data)
        {
            FishingFishHookMsg_143_2 message = new FishingFishHookMsg_143_2();
            message.read(data.GetMemoryStream());
            // The body is read but unused; arrival alone switches to hook, which shows the pull
            // bar and restarts FishHookProgress.
            Singleton<FishingMode>.Instance.State = FishState.hook;
        }
    }
}
