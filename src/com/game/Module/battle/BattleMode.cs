using System.Collections.Generic;
using com.game.module.test;
using com.game.vo;

namespace com.game.module.battle
{
    /// <summary>
    /// 战斗数据. Keeps the auto-fight flags the player and the AI controller set, the monster the
    /// top-left head shows, and the dropped goods waiting for their fly animation.
    /// Codes: UPDATE_MONSTER_HP (2) the selected monster changed, UPDATE_GOODS (5) goods were queued.
    /// </summary>
    public class BattleMode : BaseMode<BattleMode>
    {
        public const int UPDATE_MONSTER_HP = 2;
        public const int UPDATE_GOODS = 5;

        /// <summary>
        /// 自动战斗(挂机)
        /// </summary>
        public bool IsAutoSystem;

        /// <summary>
        /// 半自动(手动挂机)
        /// </summary>
        public bool IsHalfAutoSystem;

        /// <summary>
        /// Kind of the monster shown at the top: 1, 2 and 4 hide the head, 3 shows it.
        /// </summary>
        public int MonsterType;

        /// <summary>
        /// Dropped goods to fly, each "target,displayKey"; MainView empties it on UPDATE_GOODS.
        /// </summary>
        public Queue<string> GoodsQueue = new Queue<string>();

        /// <summary>
        /// The monster whose head the top-left view shows (MonsterType 3).
        /// </summary>
        public MonsterVo curMonster;
    }
}
