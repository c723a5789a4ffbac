/*
 * Runs the team lobby, which lists destinations as toggles and lists the open teams for the
 * selected destination. After the view opens, the destination list is built from TeamMode.
 * Switching a toggle on sets curMap and asks TeamControl for that destination's teams. Replies
 * come back through TeamMode's dataUpdatedWithParam with code 1; they are cached in CurDate and
 * drawn by UpdateTeamList. Update asks again every five seconds while the view is open, and the
 * sort toggles redraw the cached list. A player who already has a team gets TeamInfoView instead
 * of this view.
 */
using System;
using System.Collections.Generic;
using Proto;
using UnityEngine;
using PCustomDataType;
using com.game.data;
using com.game.manager;
using com.game.module.test;

namespace com.game.module.Team
{

    //组队大厅
    class TeamSelectView : BaseView<TeamSelectView>
    {
        UIGrid teamListGrid;
        GameObject teamListMode;
        /// <summary>
        /// Pool of team rows; the template row is also row 0, and later rows are clones that are
        /// kept and hidden when not needed.
        /// </summary>
        List<GameObject> teamListObj = new List<GameObject>();

        UIGrid targetlistGrid;
        GameObject targetListMode;
        UIToggle tog_SortLvl;
        UIToggle tog_SortNum;
        Button btn_flash;
        Button btn_create;
        Button btn_match;
        /// <summary>
        /// Maps a destination's mapId to its toggle, refilled on every UpdateMapList and used only
        /// to preselect InitMapId.
        /// </summary>
        Dictionary<uint, UIToggle> dic = new Dictionary<uint, UIToggle>();

        /// <summary>
        /// Last team list received, kept so a sort change can redraw without a new request;
        /// UpdateTeamList sorts this same list in place.
        /// </summary>
        List<PTeamSnapshot> CurDate;
        /// <summary>
        /// Destination whose toggle was last switched on; it stays null until one is chosen, and
        /// OnFlash does nothing while it is null.
        /// </summary>
        TeampMap curMap;
        Button Btn_diban;
        public override string url
        {
            get { return "UI/team/TeamSelectView.assetbundle"; }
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
        #region methods

        protected override void Init()
        {
            // The child paths used here must match the prefab; the close button and the diban
            // backdrop both close the view.
            this.FindInChild<Button>("btn_close").onClick = (o) => { CloseView(); };

            Btn_diban = this.FindInChild<Button>("diban");
            Btn_diban.onClick = (o) => { CloseView(); };

            teamListGrid = this.FindInChild<UIGrid>("teamlist/grid");
            teamListGrid.onReposition = this.FindInChild<UIScrollView>("teamlist").ResetPosition;
            // The hidden template row also serves as the first pooled row.
            teamListMode = FindChild("teamlist/grid/0");
            teamListMode.SetActive(false);
            teamListObj.Add(teamListMode);

            targetlistGrid = this.FindInChild<UIGrid>("targetlist/grid");
            targetlistGrid.onReposition += this.FindInChild<UIScrollView>("targetlist").ResetPosition;
            targetListMode = FindChild("targetlist/grid/0");
            targetListMode.SetActive(false);

            tog_SortLvl = this.FindInChild<UIToggle>("sort/lvl");
            tog_SortNum = this.FindInChild<UIToggle>("sort/num");
            // Both sort toggles share one handler, which redraws on any state change, on or off.
            tog_SortLvl.onStateChange = tog_SortNum.onStateChange = OnSortChange;

            btn_flash = this.FindInChild<Button>("btn_flash");
            btn_flash.onClick = OnFlash;
            btn_create = this.FindInChild<Button>("btn_create");
            btn_create.onClick = OnCreate;
            btn_match = this.FindInChild<Button>("btn_match");
            btn_match.onClick = OnMatch;
        }
        private void OnMatch(GameObject go)
        {
        }
        private void OnCreate(GameObject go)
        {
            // Creates a team for curMap's mapId, or for MapParser's current MapId when that mapId
            // is 0; curMap is read directly, so a destination must already be selected.
            Singleton<TeamInfoView>.Instance.isMyCreateTeam = true;
            Singleton<TeamControl>.Instance.CreateTeam(curMap.mapId == 0 ? MapParser.Instance.MapId : curMap.mapId, false);
            CloseView();
        }
        bool ShowMask;
        uint InitMapId;
        /// <summary>
        /// With no team, this stores the destination to preselect and whether to show the diban
        /// mask, then opens; with a team, it closes this view if it is open and opens TeamInfoView.
        /// </summary>
        public void OpenView(bool ShowMask = false, uint OpenMapId = 0)
        {
            if (Singleton<TeamMode>.Instance.MyTeamInfo == null)
            {
                this.InitMapId = OpenMapId;
                this.ShowMask = ShowMask;
                base.OpenView();
            }
            else
            {
                if (IsOpened)
                {
                    CloseView();
                }
                Singleton<TeamInfoView>.Instance.OpenView();
            }
        }
        private void OnFlash(GameObject go)
        {
            if (curMap != null)
            {
                // A destination with sub types is requested by Id and any other by mapId, the same
                // key the toggle handler uses.
                Singleton<TeamControl>.Instance.GetTeamList(curMap.ishasSubType ? curMap.Id : curMap.mapId);
            }
        }
        private void OnSortChange(bool state)
        {
            if (CurDate != null)
            {
                UpdateTeamList(CurDate);
            }
        }
        /// <summary>
        /// Time of the last periodic refresh; it advances even while the view is closed. For
        /// example, a refresh at 12.0 makes the next one come at 17.0 or later.
        /// </summary>
        float time = 0;
        public override void Update()
        {
            if (UnityEngine.Time.time - time >= 5.0f)
            {
                time = UnityEngine.Time.time;
                if (IsOpened)
                {
                    OnFlash(null);
                }
            }
        }
        protected override void HandleAfterOpenView()
        {
            // Building the list can switch on a preselected toggle, which sends its own request.
            UpdateMapList(Singleton<TeamMode>.Instance.GetTeampTypeList());
            Btn_diban.SetActive(this.ShowMask);
            // Asks with id 0 whichever destination UpdateMapList picked.
            Singleton<TeamControl>.Instance.GetTeamList(0);
        }
        #endregion

        #region event
        public override void RegisterUpdateHandler()
        {
            Singleton<TeamMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }
        public override void CancelUpdateHandler()
        {
            Singleton<TeamMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }
        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            // Only code 1 is handled; param must be a TeamViewListMsg_50_15 or the cast throws.
            switch (code)
            {
                case 1:
                    TeamViewListMsg_50_15 msg = (TeamViewListMsg_50_15)param;
                    CurDate = msg.list;
                    UpdateTeamList(msg.list);
                    break;
            }
        }
        /// <summary>
        /// Rows are found by their name, which is the entry's Id as text, so rebuilding reuses
        /// them; missing rows are cloned from the template. An entry with a superMap and diff 0 is
        /// shown only while that superMap is open.
        /// </summary>
        private void UpdateMapList(List<TeampMap> list)
        {
            dic.Clear();
            for (int i = 0; i < list.Count; i++)
            {
                TeampMap mapVo = list[i];
                GameObject obj = targetlistGrid.FindChild(mapVo.Id.ToString());
                if (obj == null)
                {
                    obj = NGUITools.AddChild(targetlistGrid.gameObject, targetListMode);
                    obj.name = mapVo.Id.ToString();
                }
                obj.SetActive(true);
                mapVo.obj = obj;
                UIToggle tog = obj.GetComponent<UIToggle>();
                if (mapVo.superMap != null && mapVo.diff == 0u)
                {
                    obj.SetActive(mapVo.superMap.isOpen);
                }
                UILabel lab = NGUITools.FindInChild<UILabel>(obj, "name");
                lab.text = mapVo.mapName;
                // mapVo is declared inside the loop, so each handler selects its own entry.
                tog.onStateChange = (bool s) =>
                {
                    if (s)
                    {
                        curMap = mapVo;
                        if (mapVo.ishasSubType)
                        {
                            Singleton<TeamControl>.Instance.GetTeamList(mapVo.Id);
                        }
                        else
                        {
                            Singleton<TeamControl>.Instance.GetTeamList(mapVo.mapId);
                        }
                    }
                };

                // The key is mapId, not Id, so when entries share a mapId, only the first can be
                // preselected through InitMapId.
                if (!dic.ContainsKey(mapVo.mapId))
                {
                    dic.Add(mapVo.mapId, tog);
                }
            }
            // Switching the toggle on runs its handler, which sets curMap and asks for that list;
            // InitMapId 0 picks the leading entry (mapId 0). InitMapId is cleared so a later pass
            // does not select it again.
            if (dic.ContainsKey(InitMapId))
            {
                dic[InitMapId].value = true;
            }
            InitMapId = 0;
            targetlistGrid.Reposition();
        }
        /// <summary>
        /// The loop runs to the larger of the list size and the pool size. For example, 3 teams
        /// with 5 pooled rows fill rows 0–2 and hide rows 3–4, while 7 teams clone rows 5 and 6.
        /// Backgrounds alternate by index between diban15 and diban16.
        /// </summary>
        private void UpdateTeamList(List<PTeamSnapshot> list)
        {
            list.Sort(OnSort);
            for (int i = 0; i < list.Count || i < teamListObj.Count; i++)
            {
                if (i < list.Count)
                {
                    PTeamSnapshot ts = list[i];
                    GameObject obj = null;
                    if (i < teamListObj.Count)
                    {
                        obj = teamListObj[i];
                    }
                    else
                    {
                        obj = NGUITools.AddChild(teamListGrid.gameObject, teamListMode);
                        teamListObj.Add(obj);
                    }
                    obj.SetActive(true);
                    UISprite spt = NGUITools.FindInChild<UISprite>(obj, "bg");
                    if (i % 2 == 0)
                    {
                        spt.spriteName = "diban15";
                    }
                    else
                    {
                        spt.spriteName = "diban16";
                    }
                    NGUITools.FindInChild<UILabel>(obj, "name").text = ts.name;
                    NGUITools.FindInChild<UILabel>(obj, "lvl").text = ts.lvl + "级";
                    NGUITools.FindInChild<UILabel>(obj, "map").text = BaseDataMgr.instance.GetDataById<SysMapVo>(ts.mapId).name;
                    NGUITools.FindInChild<UILabel>(obj, "Num").text = string.Format("的队伍({0}/4)", ts.memberNum);
                    // The handler is reassigned on every redraw, so it always applies to the team
                    // now shown in that row; it also sets TeamMode's isJoin flag.
                    NGUITools.FindInChild<Button>(obj, "btn_join").onClick = (o) =>
                    {
                        Singleton<TeamControl>.Instance.ApplyTeam(ts.id);
                        Singleton<TeamMode>.Instance.isJoin = true;
                    };
                }
                else
                {
                    teamListObj[i].SetActive(false);
                }
            }
            teamListGrid.Reposition();
        }
        /// <summary>
        /// Sorts in descending order of level when the level toggle is on, and otherwise by member
        /// count. For example, p1.lvl 40 and p2.lvl 55 give 15, so the level-55 team comes first.
        /// </summary>
        private int OnSort(PTeamSnapshot p1, PTeamSnapshot p2)
        {
            if (tog_SortLvl.value)
            {
                return p2.lvl - p1.lvl;
            }
            else
            {
                return p2.memberNum - p1.memberNum;
            }
        }
        #endregion

    }
}
