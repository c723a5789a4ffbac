/*
 * A full-screen guide overlay: any click on its mask closes it and starts UI guide 110.
 */
using Assets.Scripts.com.game.consts;
using com.game.data;
using com.game.manager;

using com.game.module.test;
using UnityEngine;
using com.game;

namespace com.game.module.Task
{
    class TaskLoveGuideView : BaseView<TaskLoveGuideView>
    {
        public override string url
        {
            get
            {
                return "UI/Task/TaskLoveGuideView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override bool IsFullUI
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            FindInChild<UIWidgetContainer>("mask").onClick = OnGet;
        }


        private void OnGet(GameObject go)
        {
            // The overlay is closed before the guide starts, so the guide does not open underneath
            // it.
            CloseView();
            UIGuideConst.openByUIGuideID(110);
        }
    }
}
