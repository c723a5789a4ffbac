/*
 * Routes the module 170 guarder messages between the server and GuarderMode: RequestInfo asks for
 * the full list, RequestWearGuard sends a slot and a guarder id, and the three registered handlers
 * parse replies into the model.
 */
using UnityEngine;
using System.IO;
using com.game;
using com.game.module.test;
using com.net.interfaces;
using com.net;
using Proto;
using com.game.consts;
using com.game.data;
using com.game.Public.Message;
using Com.Game.Module.Guard;

namespace Com.Game.Module.GratiaGiftShop
{
    public class GuarderControl : BaseControl<GuarderControl>
    {
        public GuarderControl()
        {

        }

        protected override void NetListener()
        {
            // Command numbers are module * 256 + message, e.g. 170 * 256 + 1 = 43521 for 170_1.
            AppNet.main.addCMD(43521u, Fun_170_1);
            AppNet.main.addCMD(43522u, Fun_170_2);
            AppNet.main.addCMD(43523u, Fun_170_3);
        }
        public void RequestInfo()
        {
            MemoryStream byteBuf = Module_170.write_170_1();
            AppNet.gameNet.send(byteBuf);
        }
        private void Fun_170_1(INetData receiveData)
        {
            GuarderInfoMsg_170_1 msg = new GuarderInfoMsg_170_1();
            msg.read(receiveData.GetMemoryStream());
            // The 170_1 reply replaces the whole list, while 170_2 merges changed entries.
            Singleton<GuarderMode>.Instance.InitGuarderInfo(msg.list);
        }
        private void Fun_170_2(INetData receiveData)
        {
            GuarderUpdateMsg_170_2 msg = new GuarderUpdateMsg_170_2();
            msg.read(receiveData.GetMemoryStream());
            Singleton<GuarderMode>.Instance.UpdateGuarderInfo(msg.list);
        }

        public void RequestWearGuard(byte pos, uint id)
        {
            MemoryStream byteBuf = Proto.Module_170.write_170_3(pos, id);
            AppNet.gameNet.send(byteBuf);
        }

        private void Fun_170_3(INetData receiveData)
        {
            GuarderOnOffMsg_170_3 msg = new GuarderOnOffMsg_170_3();
            msg.read(receiveData.GetMemoryStream());
            // Only code 0 changes which guarders are worn; any other code just shows the error
            // text.
            if (msg.code == 0)
            {
                Singleton<GuarderMode>.Instance.OnOrOffGuard(msg);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }
    }
}
