/*
 * Plain data record for one competitive ranking entry, holding its display text, end time, the
 * player's rank, ranking type, target panel, top roles and raw activity record.
 */
using System;
using System.Collections.Generic;

namespace Assets.Scripts.com.game.module.Activity
{
    public class CompeteRankVo
    {
        public string name;
        public int endTime;
        public string desc;
        public int myRank;
        public uint rankType;
        public uint panelId;
        public List<PCustomDataType.PRankActivityRole> rankRole;
        public string tex_flag;

        public PCustomDataType.PRankActivity info;

        public Boolean isNext;
    }
}
