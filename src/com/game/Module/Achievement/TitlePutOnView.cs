/*
 * Shows a pop-up with one title and an equip button, working through a queue of title ids.
 * OpenView(uint) sets the title to show; if the window's objects are not loaded yet, it opens the
 * window first, and HandleAfterOpenView draws the title. Tapping the mask skips to the next queued
 * title, and equipping does the same after putting the current title on. The window closes once
 * titleIds is empty.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.module.test;
using com.game.utils;
using com.game.data;
using com.game;
using com.game.module.effect;
using com.game.manager;
using com.game.Public.Confirm;
using Com.Game.Module.Role;
using com.game.Public.Message;

namespace com.game.module.Achievement
{
    public class TitlePutOnView : BaseView<TitlePutOnView>
    {
        private GameObject title;
        private uint titleId;
        private UISprite bg;

        /// <summary>
        /// Titles waiting to be shown after the current one; the first entry is shown next.
        /// </summary>
        public List<uint> titleIds=new List<uint>();

        #region 界面信息

        /// <summary>
        /// 界面名称
        /// </summary>
        public override string url { get { return "UI/Achievement/TitlePutOnView.assetbundle"; } }

        /// <summary>
        /// 是否 聊天    挡住  引导
        /// </summary>
        public override bool IsCloseCantrol { get { return false; } }

        /// <summary>
        /// 释放内存
        /// </summary>
        public override bool isDestroy { get { return true; } }

        /// <summary>
        /// 层级
        /// </summary>
        public override ViewLayer layerType { get { return ViewLayer.TopUILabyer; } }

        /// <summary>
        /// 界面类型
        /// </summary>
        public override ViewType viewType { get { return ViewType.CityView; } }

        protected override void Init()
        {
            title = FindChild("title");
            FindInChild<Button>("btn_equip").onClick = OnEquipClick;
            // Tapping the backdrop moves on without equipping.
            this.FindInChild<UIWidgetContainer>("mask").onClick = go => { CheackShowTitle(); };
            bg = this.FindInChild<UISprite>("bg_");

        }

        /// <summary>
        /// Example: with titleIds [5, 8], one call shows 5 and leaves [8], the next shows 8 and
        /// leaves [], and the third closes the window.
        /// </summary>
        private void CheackShowTitle()
        {
            if (titleIds.Count > 0)
            {
                titleId = titleIds[0];
                UpdateTitle(titleIds[0]);
                titleIds.Remove(titleIds[0]);
            }
            else
            {
                CloseView();
            }
        }

        protected override void HandleAfterOpenView()
        {
            UpdateTitle(titleId);
        }

        public void OpenView(uint titleId)
        {
            this.titleId = titleId;
            // Init sets title, so a non-null value means the window is loaded and can be redrawn
            // in place.
            if (title != null)
            {
                UpdateTitle(titleId);
            }
            else
            {
                base.OpenView();
            }
        }

        void UpdateTitle(uint titleId)
        {
            SysTitleVo titleVo = BaseDataMgr .instance.GetDataById<SysTitleVo>(titleId);
            RoleMode.SetTitleTools(title, titleVo, bg);
        }

        private void OnEquipClick(GameObject go)
        {
            // Equips the shown title, then moves to the next queued title or closes the window.
            Singleton<RoleMode>.Instance.PutOnTitle(titleId);
            CheackShowTitle();
        }

        #endregion

    }
}
