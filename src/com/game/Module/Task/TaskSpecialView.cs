/*
 * Shows a special task's popup with its name, button text and icon, then closes on the button or
 * by itself after three seconds. Before it closes, the player dismounts and the task's effect
 * spawns at each of its targets. Two seconds later TaskModel plays the task's action by its
 * unikey. It must be opened through OpenView(vo), since the opening and closing steps both read
 * that vo.
 */
using com.game.consts;
using com.game.manager;
using com.game.module.Guide;
using com.game.module.map;
using com.game.Public.Message;
using com.game.vo;
using UnityEngine;
using com.game.data;
using com.game.utils;
using com.game.module.fight;
using com.u3d.bases.controller;
using com.game.module.battle;
using com.game.module;
using com.game.module.test;
using com.game.module.effect;

namespace com.game.module.Task
{
    internal class TaskSpecialView : BaseView<TaskSpecialView>
    {
        private UISprite item;
        private UILabel labTitle;
        private Button btnOk;
        private float startTime;
        private SysSpecialTaskVo specialVo;

        public override string url
        {
            get
            {
                return "UI/Task/TaskSpecialView.assetbundle";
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

        protected override void Init()
        {
            labTitle = this.FindInChild<UILabel>("anchor/name");
            btnOk = this.FindInChild<Button>("anchor/btn_equip");
            btnOk.onClick = OnOk;

            item = this.FindInChild<UISprite>("anchor/item/background");
        }
        void OnOk(GameObject go)
        {
            CloseView();
        }

        protected override void HandleBeforeCloseView()
        {
            Singleton<MountMode>.Instance.MountDown();

            // Each target pair gives x and z: (m + 0.5) * 0.2 puts the effect at a cell's centre,
            // so m[0] = 10 gives x = 2.1.
            foreach (var m in specialVo.target)
            {
                Vector3 pos = Vector3.zero;
                pos.x = (m[0] + 0.5f) * 0.2f;
                pos.y = 0f;
                pos.z = (m[1] + 0.5f) * 0.2f;
                EffectMgr.Instance.CreateStorySceneEffect(specialVo.effect.ToString(), pos, null, null);
            }

            // The action waits two seconds, after the effects have spawned, and runs even though
            // the view is already closing.
            vp_Timer.In(2f, () =>
            {
                Singleton<TaskModel>.Instance.PlayAction(specialVo.unikey);
            });
        }
        protected override void HandleAfterOpenView()
        {
            // Update measures the auto-close from this moment.
            startTime = Time.realtimeSinceStartup;
            labTitle.text = specialVo.name;
            btnOk.label.text = specialVo.text;

            item.SetItemIcon(specialVo.icon);
        }

        /// <summary>
        /// Stores the vo before the base open, because HandleAfterOpenView reads it.
        /// </summary>
        public void OpenView(SysSpecialTaskVo vo)
        {
            specialVo = vo;
            base.OpenView();
        }

        public override void Update()
        {
            // realtimeSinceStartup ignores Time.timeScale, so the view closes after three real
            // seconds even in a slowed or paused game.
            if(Time.realtimeSinceStartup - startTime >3f)
            {
                CloseView();
            }
        }
    }
}
