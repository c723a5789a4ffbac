/*
 * Handles four server replies for the inscription dungeon: energy, the trial record list, a
 * challenge result, and the reward-claim reply, passing their data to FiveRefineMode and the
 * reward view. A challenge result can arrive while a scene change is still running. The result is
 * therefore kept in a field, and its view opens only once the map reports completion.
 */
using com.game.module.test;
using com.net.interfaces;
using com.game.Public.Message;
using Proto;
using System.Collections.Generic;
using com.game.module.map;
using com.game.data;
using com.game.cmd;

namespace Com.Game.Module.FiveRefine
{
	public class FiveRefineControl : BaseControl<FiveRefineControl>
	{
        DungeonTrialRewardMsg_8_42 resultMessage;
		protected override void NetListener()
		{
			com.game.AppNet.main.addCMD((ushort)CMD.C_INSCRIPTION_ENERGY, Fun_8_40);//能量信息返回
			com.game.AppNet.main.addCMD((ushort)CMD.C_INSCRIPTION_RECORD_INFO, Fun_8_41);//铭文记录信息返回
            com.game.AppNet.main.addCMD((ushort)CMD.C_INSCRIPTION_CHALLENGE_RESULT, Fun_8_42);//铭文副本挑战结果返回
            com.game.AppNet.main.addCMD((ushort)CMD.C_INSCRIPTION_GET_REWARD, Fun_8_43);//获取铭文副本挑战试炼奖励返回
		}
        /// <summary>
        /// 能量信息返回
        /// </summary>
        /// <param name="data"></param>
		private void Fun_8_40(INetData data)
		{
            DungeonEnergyInfoMsg_8_40 message = new DungeonEnergyInfoMsg_8_40();
            message.read(data.GetMemoryStream());
            Singleton<FiveRefineMode>.Instance.CurEnergy = message.energy;
		}

        /// <summary>
        /// 铭文记录信息返回
        /// </summary>
        /// <param name="data"></param>
		private void Fun_8_41(INetData data)
		{
            DungeonTrialInfoMsg_8_41 message = new DungeonTrialInfoMsg_8_41();
            message.read(data.GetMemoryStream());
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
            Singleton<FiveRefineMode>.Instance.UpdateRefineInfo(message.info);
		}

        /// <summary>
        /// 铭文副本挑战结果返回
        /// </summary>
        /// <param name="data"></param>
        private void Fun_8_42(INetData data)
        {
            resultMessage = new DungeonTrialRewardMsg_8_42();
            resultMessage.read(data.GetMemoryStream());
            // The result's record replaces every stored record with the same mapid, keeping one
            // entry per map. Nothing is merged when either the result info or the stored list is
            // null.
            if (resultMessage.info != null && Singleton<FiveRefineMode>.Instance.refineList!=null)
            {
                List<PCustomDataType.PTrialInfo> list = Singleton<FiveRefineMode>.Instance.refineList;
                list.RemoveAll(o => o.mapid == resultMessage.info.mapid);
                list.Add(resultMessage.info);
                Singleton<FiveRefineMode>.Instance.UpdateRefineInfo(list);
            }
            // During a scene change the reward view is deferred to OnMapChangeOver; a later result
            // overwrites the kept message, so only the latest is shown.
            if (Singleton<MapMode>.Instance.IsChangingScene)
            {
                Singleton<MapMode>.Instance.dataUpdated += OnMapChangeOver;
            }
            else
            {
                Singleton<FiveRefineRewardView>.Instance.OpenView(resultMessage);
            }
        }

        /// <summary>
        /// Reacts only to map code 40010 and unsubscribes before opening the view. Clearing
        /// resultMessage stops any extra subscription from showing the same result again.
        /// </summary>
        private void OnMapChangeOver(object sender, int code)
        {
            if (code == 40010)
            {
                Singleton<MapMode>.Instance.dataUpdated -= OnMapChangeOver;
                if (resultMessage != null)
                {
                    Singleton<FiveRefineRewardView>.Instance.OpenView(resultMessage);
                    resultMessage = null;
                }
            }
        }

        /// <summary>
        /// 获取铭文副本挑战试炼奖励返回
        /// </summary>
        /// <param name="data"></param>
        private void Fun_8_43(INetData data)
        {
            DungeonGetTrialRewardMsg_8_43 message = new DungeonGetTrialRewardMsg_8_43();
            message.read(data.GetMemoryStream());

            // Only failures are handled here; a success reply changes nothing in this control.
            if (message.code != 0)
            {
                ErrorCodeManager.ShowError(message.code);
            }
        }
	}
}
