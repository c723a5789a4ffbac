/*
 * Network control for the lottery module. Its NetListener override registers Fun_16_1 for command
 * 4097 with AppNet.main, so incoming data of that command reaches that handler.
 */
using Com.Game.Module;
using com.game;
using com.game.consts;
using com.game.module.test;
using com.game.Public.Message;
using com.net.interfaces;
using Proto;
using UnityEngine;
using com.game.utils;

namespace Com.Game.Module.Lottery
{
    public class LotteryControl : BaseControl<LotteryControl>
    {
        public LotteryControl() { }
        protected override void NetListener()
        {
            AppNet.main.addCMD(4097u, Fun_16_1);
        }

        private void Fun_16_1(INetData data)
        {

        }
        private void Fun_16_2(INetData data)
        {

        }
        private void Fun_16_3(INetData data)
        {

        }
    }
}
