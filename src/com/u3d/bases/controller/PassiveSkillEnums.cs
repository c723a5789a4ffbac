namespace com.u3d.bases.controller
{
    /// <summary>
    /// Skill kinds a passive skill checks (SysSkillBaseVo.type).
    /// </summary>
    public enum SkillTypeEnum
    {
        GENERAL_SKILL = 1,
        PET_SKILL = 2,
        EQUIP_SKILL = 6
    }

    /// <summary>
    /// Display kinds (BaseDisplay.Type) a passive skill tells apart.
    /// </summary>
    public enum DisplayTypeEnum
    {
        NORMAL = 100,
        CONVOY = 403
    }

    /// <summary>
    /// Who a passive skill's buff goes to (SysSkillBaseVo.buff_target).
    /// </summary>
    public enum BuffTargetEnum
    {
        SELF = 0,
        OTHER = 1
    }

    /// <summary>
    /// The sign a head number shows with (the signBit of HeadInfoItemManager).
    /// </summary>
    public enum NumDisplayType
    {
        EMENE_ATTACK_NORMAL = -1,
        CALCULATE_ADD = 1
    }

    /// <summary>
    /// Whose HP an absorb (life steal) report is for.
    /// </summary>
    public enum SkillAbsorbEnum
    {
        ROLE = 1,
        PET = 2
    }
}
