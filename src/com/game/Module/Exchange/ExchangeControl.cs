/*
 * Routes exchange network messages into ExchangeMode. Each registered handler parses its message
 * from the data stream and passes the result on. The exchange list is requested only after all
 * three handlers have been added.
 */
using com.game.module.test;
using com.game.Public.Message;
using com.net.interfaces;
namespace Com.Game.Module.Exchange
{
    public class ExchangeControl : BaseControl<ExchangeControl>
    {
        public ExchangeControl()
        {
        }

        protected override void NetListener()
        {
            com.game.AppNet.main.addCMD(0x1001, Fun_16_1);
            com.game.AppNet.main.addCMD(0x1002, Fun_16_2);
            com.game.AppNet.main.addCMD(0x333, RecevivePointInfo);
            Singleton<ExchangeMode>.Instance.RequestActExchange();
        }

        private void Fun_16_1(INetData data)
        {
            Proto.ExchangeInfoMsg_16_1 msg = new Proto.ExchangeInfoMsg_16_1();
            msg.read(data.GetMemoryStream());
            Singleton<ExchangeMode>.Instance.SetActExchanges(msg.list);
        }

        private void Fun_16_2(INetData data)
        {
            Proto.ExchangeDoMsg_16_2 msg = new Proto.ExchangeDoMsg_16_2();
            msg.read(data.GetMemoryStream());
            // The waiting view is closed before the result code is checked, so it goes away on
            // both success and error. A non-zero code only shows the error and leaves ExchangeMode
            // unchanged.
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("ExchangeControl_100"), MessageManager.ShowType.NORMAL);
                Singleton<ExchangeMode>.Instance.UpdateDoActExchange(msg.id, msg.num);
            }
        }

        private void RecevivePointInfo(INetData data)
        {
            Proto.RolePointMsg_3_51 _point = new Proto.RolePointMsg_3_51();
            _point.read(data.GetMemoryStream());
            Singleton<ExchangeMode>.Instance.SetPoint(_point);
        }
    }
}
