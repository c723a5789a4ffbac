/*
 * Connects the meditation feature to the network. NetListener binds five server command ids to
 * handlers that decode each reply from the data stream and pass the result to the MeditationMode
 * singleton. The four public methods send the matching requests built by Module_83. Views call the
 * send methods and learn of results only through MeditationMode's update events, except for the
 * reward reply, which shows a message directly.
 */
namespace com.game.module.Meditation
{
    using com.game;
    using com.game.Public.Message;
    using com.game.module.test;
    using com.net;
    using com.net.interfaces;
    using Com.Game.Module.Role;
    using Proto;

    internal class MeditationControl : BaseControl<MeditationControl>
    {
        /// <summary>
        /// Binds each command id to the handler with the same suffix, so replies 0x5301 to 0x5305
        /// go to Fun_83_1 through Fun_83_5.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(0x5301, new NetMsgCallback(this.Fun_83_1));
            AppNet.main.addCMD(0x5302, new NetMsgCallback(this.Fun_83_2));
            AppNet.main.addCMD(0x5303, new NetMsgCallback(this.Fun_83_3));
            AppNet.main.addCMD(0x5304, new NetMsgCallback(this.Fun_83_4));
            AppNet.main.addCMD(0x5305, new NetMsgCallback(this.Fun_83_5));
        }

        private void Fun_83_1(INetData data)
        {
            MeditationInfoMsg_83_1 msg = new MeditationInfoMsg_83_1();
            msg.read(data.GetMemoryStream());
            com.game.module.test.Singleton<MeditationMode>.Instance.UpDateMeditationInfo(msg);
        }

        private void Fun_83_2(INetData data)
        {
            MeditationStartMsg_83_2 msg = new MeditationStartMsg_83_2();
            msg.read(data.GetMemoryStream());
            // A nonzero code shows the error and leaves IsOnMeditation unchanged; only code 0
            // marks meditation as started.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                com.game.module.test.Singleton<MeditationMode>.Instance.UpDateState(true);
            }
        }

        private void Fun_83_3(INetData data)
        {
            MeditationStopMsg_83_3 msg = new MeditationStopMsg_83_3();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                com.game.module.test.Singleton<MeditationMode>.Instance.UpDateState(false);
            }
        }

        private void Fun_83_4(INetData data)
        {
            MeditationGetRewardMsg_83_4 msg = new MeditationGetRewardMsg_83_4();
            msg.read(data.GetMemoryStream());
            // On success nothing is stored here; the message shows the exp after GetWorldExpAdd
            // adjusts it, and the raw spirit amount.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                MessageManager.Show(string.Format(LanguageManager.GetWord("MeditationControl_100"), com.game.module.test.Singleton<RoleMode>.Instance.GetWorldExpAdd(msg.exp), msg.spirit), MessageManager.ShowType.NORMAL);
            }
        }

        private void Fun_83_5(INetData data)
        {
            MeditationStateMsg_83_5 msg = new MeditationStateMsg_83_5();
            msg.read(data.GetMemoryStream());
            // Only a state of exactly 1 counts as on; 0 or any other value sets the flag to false.
            com.game.module.test.Singleton<MeditationMode>.Instance.UpDateState(msg.state == 1);
        }

        public void CallStartMeditation()
        {
            AppNet.gameNet.send(Module_83.write_83_2());
        }

        public void CallStopMeditation()
        {
            AppNet.gameNet.send(Module_83.write_83_3());
        }

        public void GetMeditationInfo()
        {
            AppNet.gameNet.send(Module_83.write_83_1());
        }

        public void GetReward(byte type)
        {
            AppNet.gameNet.send(Module_83.write_83_4(type));
        }
    }
}
