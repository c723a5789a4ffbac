/*
 * Shows the players who have applied to join the current team, with agree and refuse buttons on
 * each row, plus a clear button and an auto-join toggle. Opening sets the toggle from
 * MyTeamInfo.autoJoin and asks TeamControl for the list. The reply arrives through TeamMode's
 * dataUpdatedWithParam event with code 3 and is drawn by UpdateTeamList. Rows are pooled
 * GameObjects cloned from a template row; when the list shrinks they are hidden, never destroyed.
 * Closing refreshes TeamInfoView's auto-join display if that view is open.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using PCustomDataType;
using System.Collections.Generic;
using UnityEngine;

namespace com.game.module.Team
{
    class TeamAppliedListView : BaseView<TeamAppliedListView>
    {
        private UIGrid teamListGrid;

        private GameObject teamListMode;

        private UIToggle togAuto;

        /// <summary>
        /// Pool of row objects, where index 0 is the template row from the prefab and later entries
        /// are clones made by UpdateTeamList.
        /// </summary>
        private List<GameObject> teamListObj = new List<GameObject>();

        public override string url
        {
            get { return "UI/team/TeamAppliedListView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.HighLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            this.FindInChild<Button>("btn_close").onClick = (o) => { this.CloseView(); };
            teamListGrid = this.FindInChild<UIGrid>("teamlist/grid");
            teamListGrid.onReposition = this.FindInChild<UIScrollView>("teamlist").ResetPosition;
            // The template is hidden and pooled as row 0, so it shows only when there is at least
            // one applicant, and extra rows are cloned from it.
            teamListMode = this.FindChild("teamlist/grid/0");
            teamListMode.SetActive(false);
            this.teamListObj.Add(teamListMode);
            togAuto = this.FindInChild<UIToggle>("auto");
            togAuto.onStateChange = this.OnAuto;

            this.FindInChild<Button>("btn_clear").onClick = (o) => { Singleton<TeamControl>.Instance.ClearApplyList(); };
        }

        protected override void HandleBeforeCloseView()
        {
            if (Singleton<TeamInfoView>.Instance.IsOpened)
            {
                Singleton<TeamInfoView>.Instance.UpdateAuto();
            }
        }

        private void OnAuto(bool state)
        {
            Singleton<TeamControl>.Instance.SetAutoJoin(state);
        }

        protected override void HandleAfterOpenView()
        {
            this.togAuto.value = Singleton<TeamMode>.Instance.MyTeamInfo.autoJoin;
            Singleton<TeamControl>.Instance.GetApplyList();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<TeamMode>.Instance.dataUpdatedWithParam += this.DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<TeamMode>.Instance.dataUpdatedWithParam -= this.DataUpdatedWithParam;
        }

        private void DataUpdatedWithParam(object sender, int code, object param)
        {

            // Only code 3 carries the apply list, and the param is cast straight to
            // List<PTeamApply>.
            if (code == 3)
            {
                List<PTeamApply> pTeamApplies = (List<PTeamApply>)param;
                this.UpdateTeamList(pTeamApplies);
            }

        }

        private void UpdateTeamList(List<PTeamApply> list)
        {
            // Runs to the larger of pool size and list size. With 3 pooled rows and 5 applicants,
            // rows 0-2 are reused and 2 clones are added; with 5 rows and 2 applicants, rows 2-4
            // are hidden.
            for (var i = 0; i < this.teamListObj.Count || i < list.Count; i++)
            {
                if (i < list.Count)
                {
                    var data = list[i];
                    GameObject item = null;
                    if (i < this.teamListObj.Count)
                    {
                        item = this.teamListObj[i];
                    }
                    else
                    {
                        item = teamListGrid.gameObject.AddChild(teamListMode);
                        this.teamListObj.Add(item);
                    }
                    item.SetActive(true);
                    item.FindInChild<UILabel>("name").text = data.name;
                    item.FindInChild<UILabel>("lvl").text = data.lvl + "级";
                    //玩家头像
                    UISprite icon = item.FindInChild<UISprite>("item/head");
                    icon.SetHeadIcon(string.Empty, data.job, data.sex, data.turnLvl, true);
                    //职业图标
                    UISprite jobIcon = item.FindInChild<UISprite>("jobIcon");
                    // Only job values 1 to 3 set an icon, and any other value leaves whatever
                    // sprite a reused row already had.
                    switch (data.job)
                    {
                        case 1:
                            jobIcon.spriteName = "create_zhanshi_1";
                            break;
                        case 2:
                            jobIcon.spriteName = "create_fashi_1";
                            break;
                        case 3:
                            jobIcon.spriteName = "create_sheshou_1";
                            break;
                    }
                    item.FindInChild<UILabel>("power").text = "战力：" + data.fightPoint;
                    // data is declared inside the loop, so each handler captures its own
                    // applicant. Assigning onClick replaces the handler from the row's earlier use
                    // instead of adding another one.
                    item.FindInChild<Button>("btn_agree").onClick = (o) => { Singleton<TeamControl>.Instance.AnswerApply(data.id, true); };
                    item.FindInChild<Button>("btn_refuse").onClick = (o) => { Singleton<TeamControl>.Instance.AnswerApply(data.id, false); };
                }
                else
                {
                    this.teamListObj[i].SetActive(false);
                }
            }
            // Repositioning also resets the scroll view through the onReposition hook set in Init.
            this.teamListGrid.Reposition();
        }
    }
}
