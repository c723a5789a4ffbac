using com.game.module.test;

/// <summary>
/// 购买次数: the price rows (SysMiscClient ids) of buying more runs of an activity, as
/// ConfirmView3.InitOpenView takes them.
/// </summary>
public class RobTimeModel : BaseMode<RobTimeModel>
{
    //世界BOSS
    public enum ActionkeyWorldBoss : uint
    {
        actionkey_5 = 1038,
    }

    //每日竞技场
    public enum ActionkeyArena : uint
    {
        actionkey_5 = 1042,
    }

    //材料副本
    public enum ActionkeyMaterial : uint
    {
        actionkey_4 = 1044,
    }
}
