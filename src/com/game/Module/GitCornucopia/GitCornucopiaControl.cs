/*
 * Network controller for module-29 cornucopia and recharge-gift messages. NetListener registers
 * one handler per reply command, each keyed as 29*256 plus the sub-id. Each Send writes its
 * request, and every Send except Send_29_74 also opens the waiting overlay. Each handler closes
 * the overlay, parses the reply and passes it to GitCornucopiaMode.
 */
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using com.net;
using com.net.interfaces;
using Proto;
using System.IO;
using UnityEngine;
using Com.Game.Module.Waiting;

namespace com.game.module.GitCornucopia
{
    class GitCornucopiaControl : BaseControl<GitCornucopiaControl>
    {
        protected override void NetListener()
        {
            // Command keys pack module and sub-id, for example 29*256+70 = 7494 and 29*256+75 =
            // 7499.
            AppNet.main.addCMD(29 * 256 + 70, Fun_29_70);
            AppNet.main.addCMD(29 * 256 + 71, Fun_29_71);
            AppNet.main.addCMD(29 * 256 + 74, Fun_29_74);
            AppNet.main.addCMD(29 * 256 + 75, Fun_29_75);
        }

        public void Send_29_70()
        {
            MemoryStream stream = Module_29.write_29_70();
            AppNet.gameNet.send(stream);
            Singleton<WaitingView>.Instance.OpenView(true, null);
        }

        private void Fun_29_70(INetData receiveData)
        {
            GiftCornucopiaInfoMsg_29_70 data = new GiftCornucopiaInfoMsg_29_70();
            data.read(receiveData.GetMemoryStream());
            Singleton<GitCornucopiaMode>.Instance.UpdateInfo(data);
            // The overlay closes only after the mode has taken the info.
            Singleton<WaitingView>.Instance.CloseView();
        }

        public void Send_29_71(uint id, uint index)
        {
            MemoryStream stream = Module_29.write_29_71(id, index);
            AppNet.gameNet.send(stream);
            Singleton<WaitingView>.Instance.OpenView(true, null);
        }

        private void Fun_29_71(INetData receiveData)
        {
            Singleton<WaitingView>.Instance.CloseView();
            GiftCornucopiaRewardMsg_29_71 data = new GiftCornucopiaRewardMsg_29_71();
            data.read(receiveData.GetMemoryStream());
            // A non-zero code shows the error and leaves the mode unchanged. The overlay has
            // already been closed above.
            if (data.code != 0)
            {
                ErrorCodeManager.ShowError(data.code);
                return;
            }
            Singleton<GitCornucopiaMode>.Instance.UpdateReward(data);
        }

        public void Send_29_74()
        {
            // No waiting overlay is opened here, though Fun_29_74 still calls CloseView.
            MemoryStream stream = Module_29.write_29_74();
            AppNet.gameNet.send(stream);
        }

        private void Fun_29_74(INetData receiveData)
        {
            Singleton<WaitingView>.Instance.CloseView();
            GiftRechargeGiftMsg_29_74 data = new GiftRechargeGiftMsg_29_74();
            data.read(receiveData.GetMemoryStream());
            Singleton<GitCornucopiaMode>.Instance.UpdateRecharge(data);
        }
        public void Send_29_75(uint id, byte type, uint index)
        {
            // id, type and index are passed through to the request unchanged.
            MemoryStream stream = Module_29.write_29_75(id, type, index);
            AppNet.gameNet.send(stream);
            Singleton<WaitingView>.Instance.OpenView(true, null);
        }

        private void Fun_29_75(INetData receiveData)
        {
            Singleton<WaitingView>.Instance.CloseView();
            GiftRechargeGiftRewardMsg_29_75 data = new GiftRechargeGiftRewardMsg_29_75();
            data.read(receiveData.GetMemoryStream());
            // Failed recharge-gift claims stop here after the error is shown, as in Fun_29_71.
            if (data.code != 0)
            {
                ErrorCodeManager.ShowError(data.code);
                return;
            }
            Singleton<GitCornucopiaMode>.Instance.UpdateRechargeReward(data);
        }
    }
}
