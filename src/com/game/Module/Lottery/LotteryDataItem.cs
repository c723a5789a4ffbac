/*
 * Plain data holders for the lottery module. RewardItem gives a reward id with its count and
 * chance, and LotteryDataItem groups a star's id, name, icon, needs and remaining counts with
 * lottery limits and three reward lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Module.Lottery
{
    public class RewardItem
    {
        public Int32 RewardId;
        public Int32 Count;
        public Int32 Chance;
    }

    public class LotteryDataItem
    {
        public Int32 LotteryRemain;
        public string StarName;
        public Int32 LotteryLimit;
        public Int32 StarRemain;
        public Int32 StarId;
        public Int32 StarIcon;
        public Int32 StarNeeds;
        public IList<RewardItem> RewardList;
        public IList<Int32> HighRewardList;
        public IList<UInt32> CurRewardList;
    }
}
