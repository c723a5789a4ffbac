namespace Assets.Scripts.com.game.module.Collect
{
    /// <summary>
    /// What a trap does (the trap table's type column).
    /// </summary>
    public enum TrapVoIdType
    {
        TYPE_NONE = 0,
        TYPE_COLLECTION = 1,
        TYPE_CANDY = 2,
        TYPE_BUFF = 3,
        TYPE_HP_PERCENT = 4,
        TYPE_TRIGGER_STORY = 5,
        TYPE_SKYDROPITEM = 6,
        TYPE_RESOURCE_FIGHT = 7,
        TYPE_CRYSTA = 8,
        TYPE_MTASK = 9,
        TYPE_GUILDWAR = 10,
        TYPE_STARWAR = 11,
        TYPE_CAMP = 12,
        TYPE_MANUAL_OPERATION = 13,
        TYPE_SUBSKILL_COLLECT = 14,
        TYPE_TITLE_TRIGGER_STORY = 15,
        TYPE_WILDBOX_COLLECT = 16
    }

    /// <summary>
    /// How a trap shows (the trap table's subType column): a model, a model that fires
    /// bullets, or an effect.
    /// </summary>
    public enum TrapSubType
    {
        MODEL = 1,
        MODEL_BULLET = 2,
        EFFECT = 3
    }
}
