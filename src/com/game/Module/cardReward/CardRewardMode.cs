/*
 * Keeps the goods of the current draw round and the latest draw result, raising update 1 when a
 * round starts and 2 after each draw, and closes the reward view when the round is finished.
 */
using com.game.module.test;
using Proto;
using System.Collections.Generic;

namespace com.game.module.cardReward
{
	public class CardRewardMode : BaseMode<CardRewardMode>
	{
		public const int UPDATE_INFO = 1;

		public const int GET_REWARD = 2;

		public uint goodsId;

		public List<PCustomDataType.PGoodsSimple> goodsList = new List<PCustomDataType.PGoodsSimple>();

		public DrawCardDrawMsg_147_2 curGet = new DrawCardDrawMsg_147_2();

		public void UpdateInfo(DrawCardStartMsg_147_1 msg)
		{
			goodsList = msg.goodsList;
			this.DataUpdate(1);
		}

		public void UpdageGetReward(DrawCardDrawMsg_147_2 msg)
		{
			curGet = msg;
			DataUpdate(2);
		}

		public void Over()
		{
			if (Singleton<CardRewardView>.Instance.IsOpened)
			{
				Singleton<CardRewardView>.Instance.CloseView();
			}
		}
	}
}
