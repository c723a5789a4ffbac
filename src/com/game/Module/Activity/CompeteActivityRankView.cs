/*
 * Shows an activity ranking list together with the player's own rank. A caller passes the rank
 * entries, the player's position and the rank type to OpenRank, which stores them and opens the
 * view. Once open, UpdateData fills the title and description from the activity of that type, one
 * RankItem per entry, and the player's own row. The view is destroyed on close and does not react
 * to model updates.
 */
using System.Collections.Generic;

using UnityEngine;

using com.game.module.test;
using Com.Game.Module.Manager;
using com.game.vo;
using com.game.data;


namespace Com.Game.Module.Activity
{

    /// <summary>
    /// 竞技活动排行榜
    /// </summary>
    public class CompeteActivityRankView : BaseView<CompeteActivityRankView>
    {
        private Button btn_close;
        private UILabel lab_title;
        private UILabel lab_level;
        private UILabel lab_name;
        private UILabel lab_myLv;
        private UILabel lab_rank_txt;
        private UISprite sp_rank_icon;

        private UIGrid grid;
        private GameObject none;
        #region View

        public override string url
        {
            get { return "UI/Activity/CompeteActivityRankView.assetbundle"; }
        }

        
        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        #endregion

        #region Init

        protected override void Init()
        {
            base.Init();

            btn_close = this.FindInChild<Button>("btn_close");
            lab_title = this.FindInChild<UILabel>("lab_title");
            lab_level = this.FindInChild<UILabel>("lab_level");
            lab_name = this.FindInChild<UILabel>("myRank/lab_name");
            lab_myLv = this.FindInChild<UILabel>("myRank/lab_myLv");
            lab_rank_txt = this.FindInChild<UILabel>("myRank/lab_rank_txt");
            sp_rank_icon = this.FindInChild<UISprite>("myRank/sp_rank_icon");

            grid = this.FindInChild<UIGrid>("right/grid");
            none = FindChild("none");
        }

        #endregion

        #region Init Data

        ushort pos;
        ushort rankType;
        List<PCustomDataType.PActivityRank> info;
        /// <summary>
        /// The data has to be stored before OpenView, because the open handler reads it right away
        /// through UpdateData.
        /// </summary>
        public void OpenRank(List<PCustomDataType.PActivityRank> info, ushort pos,ushort rankType)
        {
            this.info = info;
            this.pos = pos;
            this.rankType = rankType;
            OpenView();
        }

        public void UpdateData()
        {
            var data = Singleton<ActivityMode>.Instance.GetActivityVoByType(rankType);
            lab_level.text = data.desc;
            lab_title.text = data.tab;
            none.SetActive_EX(info.Count == 0);
            var list = grid.GetGameObjList(info.Count);
            for (int i = 0; i < list.Count; i++)
            {
                // Each row object from the grid gets the entry at the same index, the rank type
                // and that index.
                var item = list[i].AddMissingComponent<RankItem>();
                item.UpdateData(info[i],rankType,i);
            }

            // A pos of 0 means the player is unranked: only the off-list texts show and no level
            // is looked up.
            if (pos == 0)
            {
                sp_rank_icon.SetActive(false);
                lab_rank_txt.SetActive(true);
                lab_rank_txt.text = "榜外";
                lab_myLv.text = string.Empty;
                lab_name.text = "未上榜";
            }
            else
            {
                // Positions 1 to 3 use a rank sprite from TopListModel, and lower places print the
                // number. For example, pos 2 shows a sprite and pos 7 shows the text 7.
                if (pos > 3)
                {
                    sp_rank_icon.SetActive(false);
                    lab_rank_txt.SetActive(true);
                    lab_rank_txt.text = pos.ToString();
                }
                else
                {
                    sp_rank_icon.SetActive(true);
                    lab_rank_txt.SetActive(false);
                    sp_rank_icon.spriteName = Singleton<TopListModel>.Instance.GetRankName(pos);
                }
                lab_name.text = MeVo.instance.Name;
                // The player's level text comes from the first data value of the entry whose pos
                // matches, turned into text by TopListModel for this rank type.
                var my = info.Find(o => o.pos == pos);
                lab_myLv.text = Singleton<TopListModel>.Instance.GetLvlName(my.data[0], rankType);
            }


            // Repositioning the grid and resetting its parent scroll view after all rows are
            // filled makes the list start at its beginning.
            grid.Reposition();
            NGUITools.FindInChild<UIScrollView>(grid.transform.parent.gameObject, null).ResetPosition();
        }
        #endregion

        #region 外部方法

        #endregion

        #region Control handle

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            UpdateData();
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
        }

        #endregion

        #region Model handle

        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
        }

        public override void DataUpdated(object sender, int code)
        {
            base.DataUpdated(sender, code);

        }
        #endregion

    }
}
