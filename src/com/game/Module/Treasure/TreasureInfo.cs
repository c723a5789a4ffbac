/*
 * Plain data holder for treasure hunting. It stores the day's remaining find count, and for each
 * of three last finds a string, its name, and the item id already taken.
 */
using Com.Game.Module.Treasure;
using UnityEngine;

namespace Com.Game.Module.Treasure
{
    public class TreasureInfo
    {
        public byte remainFindTimes;//当天剩余寻宝次数

        public string treasure1;//上次寻宝1
        public string treasure2;//上次寻宝2
        public string treasure3;//上次寻宝3

        public string treasure1Name;//上次寻宝1名
        public string treasure2Name;//上次寻宝2名
        public string treasure3Name;//上次寻宝3名

        public uint takedTreasure1Id;//上次已领取寻宝1物品id
        public uint takedTreasure2Id;//上次已领取寻宝2物品id
        public uint takedTreasure3Id;//上次已领取寻宝3物品id
    }
}
