/*
 * Plain data holder for one locally built reward-log row: player name, goods id and count.
 */
using UnityEngine;
namespace com.game.module.GiftLuckyRoulette
{
    public class RouletteRewardLogVO
    {
        public string playerName;
        public uint goodsID;
        public uint num;
        public RouletteRewardLogVO()
        {
        }
    }
}
