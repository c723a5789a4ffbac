/*
 * Runs one of several named game functions as a story step, chosen by the a1 string. Some
 * functions read extra arguments from a2, a3 and a4 of the same node, so the whole node is kept
 * for Run to use. playStory either starts a story through StoryControl, hands itself to
 * StoryActionMgr when another story is busy, or reports whether the level and tile-position
 * conditions hold. An a1 value that matches no case does nothing.
 */
using System;
using com.game;
using com.game.module.test;
using com.game.vo;
using com.game.manager;
using Assets.Scripts.com.game.utils;
using Assets.Scripts.com.game.utils.Tile;
using com.game.module.main;
using com.game.module.map;
using com.game.module.GetTrumpEffectView;
using com.game.module.Task;
using com.game.module.Guide;

namespace Com.Game.Module.Story
{
    /// <summary>
    /// 功能开启或关闭
    /// </summary>
    public class FunAction : BaseAction
    {
        private String funId;
        public String storyName;
        /// <summary>
        /// Kept because the a2 to a4 arguments are read when Run executes, not at parse time, so
        /// ParseNode must run before Run.
        /// </summary>
        private XMLNode node;

        public FunAction() { }

        public override void ParseNode(XMLNode node)
        {
            this.node = node;
            funId = GetString(node.GetNode("a1>0"));
        }

        public override void Run()
        {
            // Matching is exact and case-sensitive, and an unknown id falls through the switch
            // with no effect.
            switch (funId)
            {
                case "ShowMainHideStory":
                    Singleton<StoryView>.Instance.CloseView();
                    Singleton<MainView>.Instance.ShowView();
                    break;
                case "ShowStoryHideMain":
                    Singleton<StoryView>.Instance.OpenView();
                    Singleton<MainView>.Instance.HideView();
                    break;
                case "pick"://拾取功能，当说这个快过时，拾取的道具也拾取过来
                    AppMap.Instance.PickupAllItems();
                    break;
                case "ShowMainUI":
                    ShowMainUI();
                    break;
                case "StoryCanOperateMe":
                    // The flag is read from a2 of this node each time the step runs.
                    bool v = Convert.ToBoolean(GetString(node.GetNode("a2>0")));
                    Singleton<StoryMode>.Instance.StoryCanOperate = v;
                    break;
                case "playStory":
                    PlayStory();
                    break;
                case "ShowGetMount":
                    Singleton<CommonGetTreasureView>.Instance.ShowGetMount();
                    // The guide callback is registered right after the view opens; when called, it
                    // moves the player to a fixed tile position, converted to pixels by
                    // TileConstant.ToPiexls.
                    Singleton<CommonGetTreasureView>.Instance.AddGuideCallBack(()=>
                    {
                        AppMap.Instance.me.MoveByPoint(TileConstant.ToPiexls(new UnityEngine.Vector3(830f, 104f)));
                    }
                    );
                    // Riding is turned off 0.2 seconds later through vp_Timer, not at once.
                    vp_Timer.In(0.2f, () => {
                        Singleton<MountMode>.Instance.MountRide(false);
                    });
                    break;
                case "DoTask":
                    // If no main task is running, this case does nothing.
                    TaskVo taskVo = TaskUtil.GetRunningMainTask();
                    if (taskVo != null)
                    {
                        TaskUtil.DoTask(taskVo);
                    }
                    break;
            }
        }

        /// <summary>
        /// 显示主UI界面
        /// </summary>
        private void ShowMainUI()
        {
            // a2 picks the direction: true restores the previous full-screen UI, and false hides
            // it.
            bool isShow = Convert.ToBoolean(GetString(node.GetNode("a2>0")));
            if (isShow)
            {
                ViewManager.ShowPrevFullUI();
            }
            else
            {
                ViewManager.HidePrevFullUI();
            }
        }

        /// <summary>
        /// Returns true when the story starts or when the player's level is already above a3.
        /// Returns false when the step had to be handed off or when the level or position check
        /// failed.
        /// </summary>
        public bool PlayStory()
        {
            storyName = GetString(node.GetNode("a2>0"));
            // While a story is in progress or loading, another action is current, or the
            // introduction is showing, this step is passed to StoryActionMgr.AddPlayStoryAction,
            // and no level or position is checked.
            if ((MapMode.InStory ||
                Singleton<StoryMode>.Instance.IsLoadingStory) ||
                StoryActionMgr.Instance.CurAction != null ||
                Singleton<StoryMode>.Instance.IsShowingIntroduce)
            {
                StoryActionMgr.Instance.AddPlayStoryAction(this);
                return false;
            }
            // An a3 of 0 matches any level; otherwise the player's level must equal it exactly.
            int lv = Convert.ToInt32(GetString(node.GetNode("a3>0")));
            //剧情播放判断x，y坐标范围
            int[] pos = GameUtils.ParseRange(GetString(node.GetNode("a4>0")));
            if (MeVo.instance.Level == lv || lv == 0)
            {
                if (pos == null)
                {//无坐标判断
                    Singleton<StoryControl>.Instance.PlayStory(storyName);
                    return true;
                }
                else
                {//有坐标判断
                    if (AppMap.Instance.me != null)
                    {
                        ushort x, y;
                        AppMap.Instance.me.GetTilePos(out x, out y);
                        // pos holds four inclusive bounds in the order minX, maxX, minY, maxY. For
                        // example, {10,20,5,8} accepts tile (15,8) but not tile (21,8).
                        if (x >= pos[0] && x <= pos[1] && y >= pos[2] && y <= pos[3])
                        {//人物坐标在范围内
                            Singleton<StoryControl>.Instance.PlayStory(storyName);
                            return true;
                        }
                    }
                    // Also reached when the player display is null, so the step returns false
                    // without playing.
                    return false;
                }
            }
            // A player already above the required level counts as done, even though no story was
            // played.
            if (MeVo.instance.Level > lv)
            {
                return true;
            }
            return false;
        }
    }
}
