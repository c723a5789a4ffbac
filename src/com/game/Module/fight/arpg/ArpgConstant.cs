namespace com.game.module.fight.arpg
{
    /// <summary>
    /// Fight action states (ActionMgr's state numbers) and hit action names.
    /// </summary>
    public class ArpgConstant
    {
        public const int ACT_REST = 0;
        public const int ACT_ATTACK = 3;
        public const int ACT_DEATH = 11;
        /// <summary>
        /// The hit reaction standing.
        /// </summary>
        public const string ACTION_HIT1 = "hit";
        /// <summary>
        /// The hit reaction knocked into the air.
        /// </summary>
        public const string ACTION_HIT2 = "hitfly";
    }

    /// <summary>
    /// AI states of a monster, as ActionMgr's state numbers.
    /// </summary>
    public enum StatuConst
    {
        aiHit = 10,
        aiDie = 11,
        aiHitFly = 14,
        /// <summary>
        /// Taunting (arder1).
        /// </summary>
        aiTaunt = 30
    }
}
