using com.game.module.test;

namespace Com.Game.Module.Skill
{
    /// <summary>
    /// The skill module's control. The skill replies (13_x) are handled by RoleSkillViewControl; AppFacde only makes sure this one exists after entering the scene.
    /// </summary>
    public class SkillControl : BaseControl<SkillControl>
    {
    }
}
