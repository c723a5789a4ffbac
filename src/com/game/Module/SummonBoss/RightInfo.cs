/*
 * Plain data for one summon-boss round: id defaulting to 1, boss time and HP, map id, win and loss
 * return amounts, boss monster ids and bet amounts.
 */
using System.Collections.Generic;
using Com.Game.Module.BOSS;
using com.game.module.test;
using com.net.interfaces;
using Proto;
namespace Com.Game.Module.SummonBoss
{
    public class RightInfo
    {
        public ushort id = 1;
        public ushort boss_time;
        public ushort boss_hp;
        public uint mapId;
        public uint fail_reward;     //失败返还数量
        public uint win_reward;      //胜利返还数量
        public List<uint> list_boss;    //sys_monster
        public List<ushort> list_betMoney; //下注的金额
    }
}
