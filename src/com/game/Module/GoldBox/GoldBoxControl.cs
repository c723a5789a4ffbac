/*
 * Handles two role messages: it decodes each payload and passes the result to GoldBoxMode. Message
 * 3-42 supplies the buy info, and message 3-43 supplies the crit list on success or an error code
 * otherwise.
 */
using System;
using Com.Game.Module.GoldBox;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using Object = System.Object;
using Array = System.Array;
using Enum = System.Enum;
using Proto;
using static com.game.AppNet;
using com.game.Public.Message;

namespace Com.Game.Module.GoldBox
{
	public class GoldBoxControl : BaseControl<GoldBoxControl>
	{
        public GoldBoxControl(){}

        protected override void NetListener()
        {
            // Binds each message id to its handler on the main connection.
            main.addCMD(RoleModuleMsg.ROLE_GOLD_BUY_INFO_MSG_3_42, Fun_3_42);
            main.addCMD(RoleModuleMsg.ROLE_GOLD_BUY_MSG_3_43, Fun_3_43);
        }
        private void Fun_3_42(INetData data)
        {
            RoleGoldBuyInfoMsg_3_42 vo = new RoleGoldBuyInfoMsg_3_42();
            vo.read(data.GetMemoryStream());
            // Copies every field of the buy info straight into the model.
            Singleton<GoldBoxMode>.Instance.SetGoldBuyInfo(vo.times, vo.remainTimes, vo.diam, vo.gold, vo.batchDiam);
        }

        private void Fun_3_43(INetData data)
        {
            RoleGoldBuyMsg_3_43 vo = new RoleGoldBuyMsg_3_43();
            vo.read(data.GetMemoryStream());
            // Code 0 means success; any other code shows an error and leaves the crit list
            // unchanged.
            if (vo.code == 0)
            {
                Singleton<GoldBoxMode>.Instance.GoldCritList = vo.critList;
            }
            else
            {
                ErrorCodeManager.ShowError(vo.code);
            }
        }
	}
}
