/*
 * Shows the mysterious-places leaderboard as a sub-panel. Opening it sends the 8-78 rank request,
 * and when the mode later raises UPDATE_RANK, Show rebuilds the rows from the mode's rank list,
 * reusing grid children and cloning the row template for any extra rows. An optional callback
 * given to OpenView runs just before the panel closes, letting the opener restore what it hid. The
 * rest flag makes the scroll view reset only on the first fill after each close.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using com.game.manager;
using com.game.data;
using com.game.utils;
using Com.Game.Module.Manager;
using PCustomDataType;

namespace com.game.module.test
{
    public class MysteriousPlacesRankView : BaseView<MysteriousPlacesRankView>
    {
        #region 界面定义

        Button btn_rankClose;

        GameObject go_rankTitleRoot;

        UILabel lab_rankTitle;

        GameObject go_descRoot;

        UILabel lab_rankDesc;

        GameObject go_rank;

        UILabel lab_rank;

        UILabel lab_rankRoleName;

        UILabel lab_rankFloor;
        GameObject temp_rankItem;

        UIScrollView sv_rank;

        UIGrid grid_rank;

        #endregion
        #region 初始化
        public override bool isDestroy
        {
            get { return false; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override ShowTweenType isShowTween
        {
            get { return ShowTweenType.NORMAL; }
        }

        /// <summary>
        /// Each widget is looked up by its path under this view's root, so these paths must match
        /// the prefab layout.
        /// </summary>
        protected override void Init()
        {
            base.Init();
            btn_rankClose = FindInChild<Button>("btn_rankClose");
            go_rankTitleRoot = FindChild("go_rankTitleRoot");
            lab_rankTitle = FindInChild<UILabel>("go_rankTitleRoot/lab_rankTitle");
            go_descRoot = FindChild("go_descRoot");
            lab_rankDesc = FindInChild<UILabel>("go_descRoot/lab_rankDesc");
            go_rank = FindChild("go_rank");
            lab_rank = FindInChild<UILabel>("go_rank/lab_rank");
            lab_rankRoleName = FindInChild<UILabel>("go_rank/lab_rankRoleName");
            lab_rankFloor = FindInChild<UILabel>("go_rank/lab_rankFloor");
            temp_rankItem = FindChild("go_rank/temp_rankItem");
            sv_rank = FindInChild<UIScrollView>("go_rank/list/sv_rank");
            grid_rank = FindInChild<UIGrid>("go_rank/list/sv_rank/grid_rank");
        }

        protected override void AfterInit()
        {
            base.AfterInit();



            btn_rankClose.onClick = OnClickClose;
        }


        protected override void DisposeLangText()
        {
            base.DisposeLangText();
            // The bracketed hex codes are NGUI colour tags; these texts are the column headers,
            // the title and the note that equal layers rank by who arrived first.
            lab_rankTitle.text = "[5e1a0a]排行榜";
            lab_rank.text = "[73230e]排名";
            lab_rankRoleName.text = "[73230e]玩家名字";
            lab_rankFloor.text = "[73230e]通关层数";
            lab_rankDesc.text ="[96612d]层数相同时,先到达的玩家排名靠前";
        }
        #endregion


        #region 逻辑

        Action closeCB;
        /// <summary>
        /// The callback is stored before opening so HandleBeforeCloseView can invoke it; opening
        /// through the plain OpenView keeps whatever callback was stored before.
        /// </summary>
        public void OpenView(Action closeCB)
        {
            this.closeCB = closeCB;
            OpenView();
        }
        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            // The list is only requested here; rows appear when the reply reaches DataUpdated with
            // UPDATE_RANK.
            Singleton<MysteriousPlacesControl>.Instance.Request_8_78();
        }

        protected override void HandleBeforeCloseView()
        {
            // Marks the next Show to reset the scroll view, so a reopened board does not keep the
            // old scroll state.
            rest = true;
            if (closeCB != null)
            {
                closeCB();
            }
            base.HandleBeforeCloseView();
        }
        #endregion

        #region 刷新
        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            Singleton<MysteriousPlacesMode>.Instance.dataUpdated += DataUpdated;
        }




        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            Singleton<MysteriousPlacesMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            base.DataUpdated(sender, code);
            // Layer updates from the same mode are ignored here; only rank replies redraw.
            if (code == MysteriousPlacesMode.UPDATE_RANK)
            {
                Show();
            }
        }
        #endregion

        #region 新刷新
        bool rest = true;

        private void Show()
        {
            // Only the first fill after opening resets the scroll view; refreshes while the board
            // stays open leave the scroll state as it is.
            if (rest)
            {
                sv_rank._Reset_();
            }
            rest = false;
            int index = 0;

            List<PMysteriousPlaceRank> list = Singleton<MysteriousPlacesMode>.Instance.rankList;
            if (list != null)
            {
                foreach (PMysteriousPlaceRank rank in list)
                {
                    Transform item;
                    // Existing children are reused by position and reactivated; beyond them the
                    // template is cloned and parented to the grid, so the grid only grows and
                    // surplus rows are hidden below.
                    if (index < grid_rank.transform.childCount)
                    {
                        item = grid_rank.transform.GetChild(index);
                        item.gameObject.SetActive_EX(true);
                    }
                    else
                    {
                        GameObject go = GameObject.Instantiate(temp_rankItem);
                        item = go.transform;
                        UtilsHelper.AddChild(grid_rank.transform, item, true);
                    }
                    index++;


                    item.gameObject.FindInChild<UILabel>("lab_floor").text = string.Format("[62432b]第{0}层", rank.layer);
                    item.gameObject.FindInChild<UILabel>("lab_roleName").text = "[62432b]" + rank.name;


                    // fightPointTitle packs level and grade as tens and units: 37 looks up level
                    // 3, grade 7. With no match the title sprite name is cleared.
                    SysFightPointTitleVo titleVo = BaseDataMgr.instance.GetItem<SysFightPointTitleVo>((x) =>
                    {
                        return x.level == rank.fightPointTitle / 10 && x.grade == rank.fightPointTitle % 10;
                    });
                    UISprite title = item.gameObject.FindInChild<UISprite>("sp_title");
                    if (titleVo != null)
                    {
                        title.atlas = Singleton<AtlasManager>.Instance.GetAtlas("TitleIcon");
                        title.SetTitleIcon(titleVo.title.ToString());
                    }
                    else
                    {
                        title.spriteName = string.Empty;
                    }

                    // Ranks 1 to 3 get an icon sprite and empty text, any other rank gets no
                    // sprite and its number, through GetRankSp and GetRankNum.
                    item.gameObject.FindInChild<UISprite>("sp_rank").spriteName = GetRankSp(rank.rank);
                    item.gameObject.FindInChild<UILabel>("lab_rank").text = "[62432b]" + GetRankNum(rank.rank);

                    UISprite sp_head = item.gameObject.FindInChild<UISprite>("btn_head/sp_head");
                    sp_head.SetHeadIcon(rank.customIcon);


                }
            }

            // Hides leftover children from the end backwards: with 5 children and 3 ranks,
            // children 4 and 3 go inactive. Reposition then lays the grid out again.
            int length = grid_rank.transform.childCount;
            while (index < length)
            {
                grid_rank.transform.GetChild(--length).gameObject.SetActive_EX(false);
            }
            grid_rank.Reposition();
        }


        /// <summary>
        /// Maps ranks 1, 2 and 3 to their icon sprite names; any other rank gets an empty name.
        /// </summary>
        private string GetRankSp(ushort rank)
        {
            switch (rank)
            {
                case 1:
                    return "icon_LVone";
                case 2:
                    return "icon_LVtwo";
                case 3:
                    return "icon_LVthree";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Mirrors GetRankSp: the top three return empty text because their sprite stands for the
        /// rank, and from 4 on the number itself is returned.
        /// </summary>
        private string GetRankNum(ushort rank)
        {
            switch (rank)
            {
                case 1:
                    return string.Empty;
                case 2:
                    return string.Empty;
                case 3:
                    return string.Empty;
                default:
                    return rank.ToString();
            }
        }
        #endregion
    }
}
