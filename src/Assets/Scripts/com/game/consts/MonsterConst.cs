using com.game.data;
using com.game.public_enum;
using UnityEngine;

namespace Assets.Scripts.com.game.consts
{
    class MonsterConst
    {
        /// <summary>
        /// Values one to seven index typeNames, so the enum and that table must stay in the same
        /// order.
        /// </summary>
        public enum MonsterElementType : int
        {
            AttPhy  = 1, //物攻 
            AttMag  = 2, //魔攻
            AttAll  = 3, //混攻
            DefPhy  = 4, //物防 
            DefMag  = 5, //魔防
            Dodge   = 6, //闪避
            Crit    = 7, //暴击
        }

        public const int TypeMonster = 1; // 怪物
        public const int TypeElite = 2; // 精英怪
        public const int TypeBoss = 3; // boss
        public const int TypeFlash = 4; // flash怪
        
        //寻宝
        public const uint DIGGER_BOX = 980002;
        public const uint GoldTree = 980001; // 摇金树
        // Storm sky spirit: immune to hit stagger. No source gives its row id; this one is free in
        // the 98xxxx range of the special monsters above.
        public const int FengTianling = 980003;

        public static string GetTypeName(MonsterElementType type)
        {
            return GetTypeName((int)type);
        }

        public static string GetTypeName(int type)
        {
            string typeName = string.Empty;
            // Types at or past the table length give an empty name.
            if (type < typeNames.Length)
                typeName = typeNames[type];
            return typeName;
        }

        public static string MonsterName(SysMonsterVo monster)
        {
            // Only quality 3 gets an element tag, e.g. "[物攻]  Lv.30  name"; an empty tag falls
            // back to the plain format.
            if (monster.quality == (int)EnumMonsterQuality.BOSS)
            {
                string strType = GetTypeName(monster.element);
                if (strType == string.Empty)
                    return "Lv." + monster.lvl + " " + monster.name;
                return '[' + strType + "]  Lv." + monster.lvl + "  " + monster.name;
            }
            return "Lv." + monster.lvl + " " + monster.name;
        }

        public static bool IsFilteredMonster(SysMonsterVo mon)
        {
            if (mon == null)
                return true;

            // Null monsters, bosses, camp 1 monsters and ones that are not must-kill all count as
            // filtered.
            return !(mon.type != TypeBoss && mon.camp != 1 && mon.must_kill);
        }

        // #type
        private static string[] typeNames = new string[] { string.Empty, "物攻", "魔攻", "混攻", "高物防", "高魔防", "高闪避", "高暴击" };
    }
}
