/*
 * Network side of item synthesis. RequestCompose sends an equipment compose request, and
 * OnSynthetise sends a goods synthesis request. The two registered callbacks handle the replies: a
 * nonzero code shows the server error, a successful compose passes the polish list to
 * SynthesisMode, and a failed goods synthesis shows a message.
 */
using System.Collections.Generic;
using System.IO;
using com.game.consts;
using com.game.module.test;
using com.game.Public.Message;
using Com.Game.Module.Waiting;
using com.net.interfaces;
using Proto;

namespace com.game.module.Synthesis
{
    class SynthesisControl : BaseControl<SynthesisControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD(1307, Fun_5_27);
            AppNet.main.addCMD(3631, Fun_14_47);
        }

        void Fun_14_47(INetData receiveData)
        {
            SmeltCombineMsg_14_47 msg = new SmeltCombineMsg_14_47();
            msg.read(receiveData.GetMemoryStream());
            if(msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                // Only this success path updates SynthesisMode, which then raises
                // UPDATE_SYNTHESISSUCCESFUL.
                Singleton<SynthesisMode>.Instance.OnSynthesisSuccessful(msg.polishList);
            }
            

        }

        public void RequestCompose(uint targetId, List<uint> equipList)
        {
            MemoryStream stream = Module_14.write_14_47(targetId, equipList);
            AppNet.gameNet.send(stream);
        }

        void Fun_5_27(INetData receiveData)
        {
            GoodsSynthetiseMsg_5_27 msg = new GoodsSynthetiseMsg_5_27();
            msg.read(receiveData.GetMemoryStream());

            // The waiting overlay is closed before the code checks, so it goes away on error and
            // on failure as well.
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();

            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            if (!msg.isSuccess)
            {
                MessageManager.Show(LanguageManager.GetWord("SynthesisControl_100"));
                return;
            }
        }

        /// <summary>
        /// bindFirst defaults to true and is sent as given, together with the goods id and count.
        /// </summary>
        public void OnSynthetise(ushort id, ushort num, bool bindFirst = true)
        {
            MemoryStream stream = Module_5.write_5_27(id, num, bindFirst);
            AppNet.gameNet.send(stream);

        }
    }
}
