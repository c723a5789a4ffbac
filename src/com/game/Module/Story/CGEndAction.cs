/*
 * Ends a CG sequence by running the base step and then hiding the black-side story view that
 * BlackSideAction shows.
 */
using com.game.module.test;
using com.game.vo;
using UnityEngine;

namespace Com.Game.Module.Story
{
    /// <summary>
    /// CG动画结束
    /// </summary>
    public class CGEndAction : BaseAction
    {
        public CGEndAction() { }

        public override void Run()
        {
            base.Run();
            Singleton<BlackSlideStoryView>.Instance.Hide();
        }
    }
}
