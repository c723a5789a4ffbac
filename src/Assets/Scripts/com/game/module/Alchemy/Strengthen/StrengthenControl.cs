/*
 * Handles strengthen network traffic. The two request methods serialise a slot and options through
 * Module_14 and send them on the game connection, and NetListener binds the matching reply
 * handlers. A strengthen reply with code 0 is passed to StrengthenMode, which broadcasts it. An
 * upgrade reply with code 0 shows a message and plays a sound. Any other code goes to
 * ErrorCodeManager.
 */
using com.game;
using com.game.Public.Message;
using com.game.module.test;
using Com.Game.Module.Waiting;
using com.game.sound;
using com.game.vo;
using Com.Game.Module.Role;
using com.net;
using com.net.interfaces;
using PCustomDataType;
using Proto;
using System.Collections.Generic;
using System.IO;

namespace Assets.Scripts.com.game.module.Alchemy.Strengthen
{
    class StrengthenControl:BaseControl<StrengthenControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD(3585u, Fun_14_1);
            AppNet.main.addCMD(3590u, Fun_14_6);
        }

        private void Fun_14_6(INetData data)
        {
            SmeltStrenUpgradeMsg_14_6 msg = new SmeltStrenUpgradeMsg_14_6();
            msg.read(data.GetMemoryStream());

            // The waiting view closes before the code is checked, so it also closes when the
            // upgrade fails.
            WaitingView.Instance.CloseView();

            if (msg.code == 0)
            {
                MessageManager.Show(LanguageManager.GetWord("AlchemyControl_100"), MessageManager.ShowType.NORMAL);
                SoundMgr.Instance.PlayUIAudio("3001", 0f, false, false);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_14_1(INetData data)
        {
            SmeltStrenMsg_14_1 msg = new SmeltStrenMsg_14_1();
            msg.read(data.GetMemoryStream());

            if (msg.code == 0)
            {
                StrengthenMode.Instance.UpdateStrengthenInfo(msg);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        public void startStren(byte pos, List<PKeyValue> luckyGoods)
        {
            MemoryStream ms = Module_14.write_14_1(pos, luckyGoods);
            AppNet.gameNet.send(ms);
        }

        public void requestUpgrade(byte pos, byte isAutoBuy)
        {
            MemoryStream ms = Module_14.write_14_6(pos, isAutoBuy);
            AppNet.gameNet.send(ms);
        }

    }
}
