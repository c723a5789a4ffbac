namespace com.game.vo
{
    /// <summary>
    /// How a monster summoned by another was called.
    /// </summary>
    public enum MonsterCallType
    {
        /// <summary>
        /// Not summoned.
        /// </summary>
        none = 0,
        /// <summary>
        /// Fights beside its summoner.
        /// </summary>
        helper = 1,
        /// <summary>
        /// Runs at the enemy and blows itself up with its bomb skill.
        /// </summary>
        selfBomb = 2
    }

    /// <summary>
    /// A summoned monster's call: how it was called, the skill it uses when it appears and the
    /// skill it blows up with (selfBomb), and whether it is blowing up now.
    /// </summary>
    public struct CallMonster
    {
        public MonsterCallType type;
        public uint bornSkill;
        public uint bombSkill;
        public bool IsBombing;
    }
}
