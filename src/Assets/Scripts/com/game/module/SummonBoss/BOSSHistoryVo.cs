/*
 * Holds one history entry as public fields with no behaviour; list_betBoss starts out null, so
 * whoever fills the record must assign a list before adding to it.
 */
using System;
using System.Collections.Generic;
using com.game.module.main;
using Com.Game.Module.Copy;
using com.game.vo;
using com.game.module.map;
using com.game.module.test;
using Com.Game.Module.SummonBoss;

namespace Assets.Scripts.com.game.module.SummonBoss
{
    public class BOSSHistoryVo
    {
        /** 历史ID */
        public ushort id;
        /** BOSS模板 */
        public uint boren_boss;
        /** 下注倍率范围 */
        public Byte bet_rateNum;
        /** 当前下注列表 */
        public List<uint> list_betBoss;

    }
}
