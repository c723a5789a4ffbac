/*
 * Sends module 164 requests for the furnace state and for smelting a list of goods, and passes the
 * replies to SkillDestoryModel. Sen_164_2 flags the model as smelting before sending, so later
 * info replies compute the exp gained. A successful 164_2 reply then shows that gain.
 */
using com.game;
using com.game.Public.Message;
using com.net;
using com.net.interfaces;
using Proto;
using System.Collections.Generic;
using System.IO;
using com.game.module.test;
namespace Com.Game.Module.Skill
{
    public class SkillDestoryControl : BaseControl<SkillDestoryControl>
    {
        public SkillDestoryControl()
        {
        }

        protected override void NetListener()
        {
            AppNet.main.addCMD(41985u, Fun_164_1);
            AppNet.main.addCMD(41986u, Fun_164_2);
        }

        public void Sen_164_1()
        {
            MemoryStream data = Module_164.write_164_1();
            AppNet.gameNet.send(data);
        }

        private void Fun_164_1(INetData receiveData)
        {
            var msg = new FurnaceInfoMsg_164_1();
            msg.read(receiveData.GetMemoryStream());
            Singleton<SkillDestoryModel>.Instance.UpdateInfo(msg);
        }

        public void Sen_164_2(List<PCustomDataType.PKeyValue> goodsList)
        {
            MemoryStream data = Module_164.write_164_2(goodsList);
            // The flag is set before the send, so it is already set when any reply is handled.
            Singleton<SkillDestoryModel>.Instance.IsFurnace = true;
            AppNet.gameNet.send(data);
        }

        private void Fun_164_2(INetData receiveData)
        {
            var msg = new FurnaceDoMsg_164_2();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code == 0)
            {
                Singleton<SkillDestoryModel>.Instance.UpdateFurnaceSucc();
            }
            else
            {
                // On failure the model's smelting flag stays set, and the next info reply still
                // computes a gain.
                ErrorCodeManager.ShowError(msg.code);
            }
        }
    }
}
