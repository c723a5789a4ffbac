/*
 * Registers handlers for the cross-server team duel network commands and sends each decoded
 * message on. Most messages go to the CrossTeamDuelMode singleton, the battle result opens the
 * result view directly, and the fight countdown drives PkStartCountdownControl. Each handler
 * builds a new message object and reads it from the packet's memory stream before passing it on.
 */
using com.game.module.test;
using com.game.vo;
using com.net.interfaces;
using UnityEngine;
namespace com.game.module.CrossTeamDuel
{
    class CrossTeamDuelControl : BaseControl<CrossTeamDuelControl>
    {
        protected override void NetListener()
        {
            // A command id holds the module number in the bits above the low byte and the
            // sub-command in the low byte: 93 << 8 is 23808, and OR 1 gives 23809.
            com.game.AppNet.main.addCMD((uint)93 << 8 | 1, Fun_93_1);
            com.game.AppNet.main.addCMD((uint)93 << 8 | 2, Fun_93_2);
            com.game.AppNet.main.addCMD((uint)93 << 8 | 3, Fun_93_3);
            com.game.AppNet.main.addCMD((uint)93 << 8 | 6, Fun_93_6);
            com.game.AppNet.main.addCMD((uint)93 << 8 | 7, Fun_93_7);
            com.game.AppNet.main.addCMD((uint)93 << 8 | 8, Fun_93_8);
            com.game.AppNet.main.addCMD((uint)93 << 8 | 9, Fun_93_9);
        }

    //  跨服组队竞技统计信息
        private void Fun_93_9(INetData data)
        {
            Proto.MultiDuelStatResultMsg_93_9 msg = new Proto.MultiDuelStatResultMsg_93_9();
            msg.read(data.GetMemoryStream());
            Singleton<CrossTeamDuelMode>.Instance.OnMultiDuelStatResult(msg);
        }

    //  跨服组队竞技对战结果
        private void Fun_93_8(INetData data)
        {
            Proto.MultiDuelBattleResultMsg_93_8 msg = new Proto.MultiDuelBattleResultMsg_93_8();
            msg.read(data.GetMemoryStream());
            // The battle result does not go through the mode. It goes straight to the result
            // view's OpenView overload, which keeps it for display.
            Singleton<CrossTeamDuelResultView>.Instance.OpenView(msg); 
        }

    //  跨服组队开始战斗倒计时
        private void Fun_93_7(INetData data)
        {
            Proto.MultiDuelStartFightMsg_93_7 msg = new Proto.MultiDuelStartFightMsg_93_7();
            msg.read(data.GetMemoryStream());
            uint count = msg.time;
            // A time of 0 calls SetGameControl(true), 1 to 3 starts the countdown at that value,
            // and any larger value calls SetGameControl(false). For example, time 3 starts the
            // countdown at 3 and time 5 only calls SetGameControl(false).
            if (count == 0)
            {
                PkStartCountdownControl.SetGameControl(true);
            }
            else if (count <= 3)
            {
                PkStartCountdownControl.StartCountdown(count, null); 
            }
            else
            {
                PkStartCountdownControl.SetGameControl(false); 
            }
        }

        //  跨服组队开始战斗结果
        private void Fun_93_6(INetData data)
        {
            Proto.MultiDuelMatchResultMsg_93_6 msg = new Proto.MultiDuelMatchResultMsg_93_6();
            msg.read(data.GetMemoryStream());
            Singleton<CrossTeamDuelMode>.Instance.UpdateMatchResult(msg);
        }

    //  打开跨服组队竞技窗口
        private void Fun_93_3(INetData data)
        {
            Proto.MultiDuelStateMsg_93_3 msg = new Proto.MultiDuelStateMsg_93_3();
            msg.read(data.GetMemoryStream());
            Singleton<CrossTeamDuelMode>.Instance.UpdateDuelState(msg);
        }

    //  跨服币数量
        private void Fun_93_2(INetData data)
        {
            Proto.MultiDuelCrossCoinMsg_93_2 msg = new Proto.MultiDuelCrossCoinMsg_93_2();
            msg.read(data.GetMemoryStream());
            // Only the coin count is passed on; the mode writes it to MeVo.
            Singleton<CrossTeamDuelMode>.Instance.UpdateCTDCoin(msg.num);
        }

    //  跨服组队竞技信息
        private void Fun_93_1(INetData data)
        {
            Proto.MultiDuelInfoMsg_93_1 msg = new Proto.MultiDuelInfoMsg_93_1();
            msg.read(data.GetMemoryStream());

            Singleton<CrossTeamDuelMode>.Instance.UpdateDuelInfo(msg);
        }

    }
}
