using com.game.vo;

namespace com.game.module.battle
{
    public partial class BattleMode
    {
        /// <summary>
        /// The monster whose head the top-left view shows (MonsterType 3).
        /// </summary>
        public MonsterVo curMonster;
    }
}
