/*
 * Window for other guilds: on opening it asks GuildMode for the other-guild data and, while
 * registered, re-runs UpdateOtherGuildList whenever GuildMode reports UPDATE_OTHERGUILD_LIST. The
 * return button closes it.
 */
using Com.Game.Module.Waiting;
using UnityEngine;
using System.Collections.Generic;
using com.game.module.test;
namespace Com.Game.Module.Guild
{
    public class OtherGuildView : BaseView<OtherGuildView>
    {
        private Button btnClose;
        private UIGrid applyListGrid;
        private UIScrollView applyListScrollView;
        private List<GameObject> applyItemList;
        private GameObject applyItemObj;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        protected override void Init()
        {
            btnClose = FindInChild<Button>("btn_return");
            applyListGrid = FindInChild<UIGrid>("content/ScrolView/grid");
            applyListScrollView = FindInChild<UIScrollView>("content/ScrolView");
            // Every grid reposition also resets the scroll view to its start.
            applyListGrid.onReposition += applyListScrollView.ResetPosition;

            applyItemList = new List<GameObject>();
			// The grid's "item" child serves as the template and is kept as the first entry of
			// applyItemList.
			applyItemObj = applyListGrid.transform.Find("item").gameObject;
            applyItemList.Add(applyItemObj);
            btnClose.onClick = CloseOnClick;


        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated += UpdateOtherGuildListHandle;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated -= UpdateOtherGuildListHandle;
        }

        private void UpdateOtherGuildListHandle(object sender, int type)
        {
            if (Singleton<GuildMode>.Instance.UPDATE_OTHERGUILD_LIST == type)
            {
                UpdateOtherGuildList();
            }

        }

        private void UpdateOtherGuildList()
        {


        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            UpdateOtherGuildList();
        }

        public override void OpenView()
        {
            // The request goes out before base.OpenView; the reply arrives through dataUpdated,
            // which RegisterUpdateHandler subscribes to.
            Singleton<GuildMode>.Instance.GetOtherGuildInfo(1, false);
            base.OpenView();
        }

        #region 按钮回调

        private void CloseOnClick(GameObject go)
        {
             CloseView();
        }
          
        #endregion
    }
}
