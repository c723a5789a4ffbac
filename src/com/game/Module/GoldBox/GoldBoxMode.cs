using com.game.module.test;

namespace Com.Game.Module.GoldBox
{
	/// <summary>
	/// 金币购买: today's purchase counts and prices (3_42) and the crits of the last purchase (3_43).
	/// </summary>
	public class GoldBoxMode : BaseMode<GoldBoxMode>
	{
		public const int UPDATE_BUY_INFO = 1;
		public const int UPDATE_CRIT = 2;

		/// <summary>
		/// 已购买次数
		/// </summary>
		public uint Times;

		/// <summary>
		/// 剩余次数
		/// </summary>
		public uint RemainTimes;

		/// <summary>
		/// 单次价格(钻石)
		/// </summary>
		public uint Diam;

		/// <summary>
		/// 单次获得金币
		/// </summary>
		public uint Gold;

		/// <summary>
		/// 批量购买价格(钻石)
		/// </summary>
		public uint BatchDiam;

		private uint goldCritList;

		public void SetGoldBuyInfo(uint times, uint remainTimes, uint diam, uint gold, uint batchDiam)
		{
			Times = times;
			RemainTimes = remainTimes;
			Diam = diam;
			Gold = gold;
			BatchDiam = batchDiam;
			DataUpdate(UPDATE_BUY_INFO);
		}

		/// <summary>
		/// 上次购买的暴击
		/// </summary>
		public uint GoldCritList
		{
			get { return goldCritList; }
			set
			{
				goldCritList = value;
				DataUpdate(UPDATE_CRIT);
			}
		}
	}
}
