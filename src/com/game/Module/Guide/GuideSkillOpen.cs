using com.game.module.test;
namespace com.game.module.Guide
{
    public class GuideSkillOpen : Singleton<GuideSkillOpen>
    {
    }
}
