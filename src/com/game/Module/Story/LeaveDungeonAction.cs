/*
 * Leaves the current dungeon copy: opens the loading view, force-stops the running story through
 * StoryMode, and then asks CopyMode to quit.
 */
using com.game.module.test;
using com.game.manager;
using com.game.module.map;
using com.game.module.loading;
using com.u3d.bases.display;
using Com.Game.Module.Copy;

namespace Com.Game.Module.Story
{
    /// <summary>
    /// 副本中 离开副本
    /// </summary>
    public class LeaveDungeonAction : BaseAction
    {
        public LeaveDungeonAction() { }
        public override void ParseNode(XMLNode node)
        {
        }

        public override void Run()
        {
            Singleton<StartLoadingView>.Instance.OpenView();
            Singleton<StoryMode>.Instance.DataUpdate(Singleton<StoryMode>.Instance.FORCE_STOP_STORY);
            Singleton<CopyMode>.Instance.ApplyQuitCopy();
        }
    }
}
