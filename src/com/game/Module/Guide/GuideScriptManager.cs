using com.game.module.test;
namespace com.game.module.Guide
{
    public class GuideScriptManager : Singleton<GuideScriptManager>
    {
    }
}
