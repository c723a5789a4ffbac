/*
 * A team-finding window that lets the player pick a dungeon map and then lists the teams waiting
 * on it. Entries without a superMap fill the outer grid, and entries with one fill an inner grid
 * that appears only while that superMap is open. A third row of up to three difficulty toggles
 * shows when an entry has a nonzero diff. Every grid reuses a hidden template row and clones it
 * when the pool runs short. The chosen id in selectMapID is sent to TeamControl on each selection
 * and every five seconds, and the team list comes back through TeamMode's dataUpdatedWithParam
 * with code 1.
 */
using PCustomDataType;
using com.game;
using com.game.Public.Message;
using com.game.vo;
using UnityEngine;
using System.Collections.Generic;
using Proto;
using com.game.manager;
using com.game.utils;
using com.game.data;
using com.game.module.test;
using Com.Game.Module.TeamCopy;

namespace com.game.module.Team
{

    class TeamView : BaseView<TeamView>
    {
        /// <summary>
        /// Row pool for the team grid; index 0 is the hidden template row added in Init, and rows
        /// past the current list are hidden rather than destroyed.
        /// </summary>
        List<GameObject> teamListObj       = new List<GameObject>();

        UIGrid mapListGrid;
        UIGrid superMapListGrid;
        GameObject mapListMode;
        GameObject superMapListMode;
        UIGrid teamListGrid;
        GameObject teamListMode;

        Button btn_flash;
        Button btn_create;
        Button btn_match;
        Button btn_choose;

        List<GameObject> mapListObj = new List<GameObject>();
        List<GameObject> superMapListObj = new List<GameObject>();
        List<GameObject> diffListObj = new List<GameObject>();
        GameObject mapList;
        GameObject superMapList;
        GameObject diffList;

        /// <summary>
        /// 玩家选择的地图id
        /// </summary>
        uint selectMapID;

        /// <summary>
        /// Time.time of the last automatic refresh; starting at 0 means the first refresh fires
        /// once the game clock reaches 5 seconds.
        /// </summary>
        float time = 0;

        /// <summary>
        /// The selection that drives the match button and the difficulty row; it is replaced by a
        /// clone with the chosen id after a difficulty pick or a preselection.
        /// </summary>
        TeampMap curMap;

        /// <summary>
        /// 普通副本地图的序号
        /// </summary>
        int mapIndex =0;

         /// <summary>
        /// 超级副本地图的序号
        /// </summary>
        int superIndex=0;

        /// <summary> 
        /// 是否需要默认选择地图
        /// </summary>
        uint initMapId;

        public override string url
        {
            get { return "UI/team/TeamView.assetbundle"; }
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
            FindInChild<Button>("btn_close").onClick = o => { CloseView(); };
            
            mapListGrid = FindInChild<UIGrid>("superMapList/mapList/mapList/grid");
            superMapListGrid = FindInChild<UIGrid>("superMapList/superMapList/grid");

            mapListGrid.onReposition = FindInChild<UIScrollView>("superMapList/mapList/mapList").ResetPosition;
            superMapListGrid.onReposition = FindInChild<UIScrollView>("superMapList/superMapList").ResetPosition;

            mapList = FindChild("superMapList/mapList");
            superMapList = FindChild("superMapList");
            diffList = FindChild("superMapList/mapList/diffList");
            // Child "0" of each grid is the template: it is hidden and also taken as the first
            // pooled row, so UpdateMapList reuses it before cloning new rows.
            mapListMode = FindChild("superMapList/mapList/mapList/grid/0");
            mapListMode.SetActive(false);
            superMapListMode = FindChild("superMapList/superMapList/grid/0");
            superMapListMode.SetActive(false);
            mapListObj.Add(mapListMode);
            superMapListObj.Add(superMapListMode);

            teamListGrid = FindInChild<UIGrid>("teamlist/grid");
            teamListGrid.onReposition = FindInChild<UIScrollView>("teamlist").ResetPosition;
            teamListMode = FindChild("teamlist/grid/0");
            teamListMode.SetActive(false);
            teamListObj.Add(teamListMode);

            btn_flash = FindInChild<Button>("btn_flash");
            btn_flash.onClick = OnFlash;

            btn_create = FindInChild<Button>("btn_create");
            btn_create.onClick = OnCreate;

            btn_match = FindInChild<Button>("btn_match");
            btn_match.onClick = OnMatch;

            btn_choose = FindInChild<Button>("btn_choose");
            btn_choose.onClick = OnChoose;

            // Difficulty toggles are found by the child names 0, 1 and 2, and UpdateDiff relies on
            // exactly these three entries.
            for (int i = 0; i < 3;i++ )
            {
                diffListObj.Add(FindChild("superMapList/mapList/diffList/diffList/" + i));
            }
        }

        private void UpdateDiff(uint diff)
        {
            // Shows the difficulty row, then resets each toggle to off. optionCanBeNone is raised
            // briefly because a grouped UIToggle cannot otherwise be switched off.
            diffList.transform.localScale = Vector3.one;
            for (int i = 0; i < 3;i++ )
            {
                UIToggle toggle = diffListObj[i].GetComponent<UIToggle>();
                toggle.optionCanBeNone = true;
                toggle.value = false;
                toggle.optionCanBeNone = false;

                // Only difficulties up to diff are shown; for diff 1, toggles 0 and 1 stay visible
                // and toggle 2 is scaled to zero.
                if (i <= diff)
                {
                    diffListObj[i].transform.localScale = Vector3.one;
                    diffListObj[i].FindInChild<UIToggle>().onStateChange = delegate(bool state)
                    {
                        if (state)
                        {
                            // The chosen map id is curMap.mapId plus the firing toggle's name read
                            // as a number, so with mapId 100 and toggle "2" the SysMapVo with id
                            // 102 is looked up.
                            SysMapVo map = BaseDataMgr.instance.GetDataById<SysMapVo>(curMap.mapId + uint.Parse(UIToggle.current.name));
                            mapList.SetActive(false);
                            superMapList.SetActive(false);
                            diffList.transform.localScale = Vector3.zero;
                            btn_choose.label.text = map.name;

                            selectMapID = (uint)map.id;

                            Singleton<TeamControl>.Instance.GetTeamList(selectMapID);

                            // If the previously chosen row has been hidden by a collapse, its
                            // toggle is cleared so it does not remain checked while out of view.
                            if (curMap != null && !curMap.obj.activeInHierarchy)
                            {
                                UIToggle toggle1 = curMap.obj.GetComponent<UIToggle>();
                                toggle1.optionCanBeNone = true;
                                toggle1.value = false;
                                toggle1.optionCanBeNone = false;
                            }

                            TeampMap t = curMap.Clone();
                            t.mapId = selectMapID;
                            curMap = t;

                            btn_match.SetActive(curMap.is_match);
                        }
                    };
                }
                else
                {
                    diffListObj[i].transform.localScale = Vector3.zero;
                }
            }
        }

        /// <summary>
        /// Flips the outer map panel. Opening it hides the difficulty row, and closing it hides the
        /// inner list as well; in both cases every outer toggle is reset to off.
        /// </summary>
        private void OnChoose(GameObject go)
        {
            if (superMapList.gameObject.activeSelf)
            {
                superMapList.SetActive(false);
                mapList.SetActive(false);
            }
            else
            {
                superMapList.SetActive(true);
                diffList.transform.localScale = Vector3.zero;
            }

            for (int i = 0; i < superMapListObj.Count;i++ )
            {
                UIToggle toggle = superMapListObj[i].GetComponent<UIToggle>();
                toggle.optionCanBeNone = true;
                toggle.value = false;
                toggle.optionCanBeNone = false;
            }
        }

        void OnMatch(GameObject go)
        {
            // Uses curMap rather than selectMapID, so the match request carries the id chosen in
            // the difficulty row or by preselection.
            Singleton<TeamCopyMode>.Instance.mapId = curMap.mapId;
            Singleton<TeamCopyMode>.Instance.Match(curMap.mapId);
            CloseView();
        }

        void OnCreate(GameObject go)
        {
            Singleton<TeamInfoView>.Instance.isMyCreateTeam = true;
            // When no map has been chosen (selectMapID 0), the team is created for the map the
            // player is currently in, taken from MapParser.
            Singleton<TeamControl>.Instance.CreateTeam(selectMapID==0?MapParser.Instance.MapId:selectMapID, false);
        }

        void OnFlash(GameObject go)
        {
            Singleton<TeamControl>.Instance.GetTeamList(selectMapID);
        }

        public override void Update()
        {
            // Polls every 5 seconds while the view is open, resending the team list request for
            // the current selection.
            if (UnityEngine.Time.time - time >= 5f)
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
            UpdateMapList(Singleton<TeamMode>.Instance.GetTeampMapList());
            // The first request after opening uses map id 0, the same value a mapId 1 entry sends.
            Singleton<TeamControl>.Instance.GetTeamList(0);
        }

        public override void RegisterUpdateHandler()
        {
            // Paired with CancelUpdateHandler so the view stops receiving team lists once the
            // handler is removed.
            Singleton<TeamMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<TeamMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        public override void DataUpdated(object sender, int code)
        {

        }

        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            // Code 1 is the only update this view reacts to; its param must be a
            // TeamViewListMsg_50_15 or the cast throws.
            if (code == 1)
            {
                TeamViewListMsg_50_15 vo = (TeamViewListMsg_50_15)param;
                UpdateTeamList(vo.list);
            }
        }

        /// <summary>
        /// Rebuilds or refreshes the map grids. mapIndex and superIndex count how many pooled rows
        /// each grid has used in this pass. With isInit false, only which rows are active is
        /// recomputed, which is how expanding and collapsing work.
        /// </summary>
        private void UpdateMapList(List<TeampMap> list,bool isInit=true)
        {
            mapIndex = 0;
            superIndex = 0;
            
            // Runs to the larger of the list size and the inner pool size, so extra pooled rows
            // past the list get hidden in the else branch.
            for (int i = 0; i < list.Count || i < mapListObj.Count; i++)
            {
                if (i < list.Count)
                {
                    TeampMap b = list[i];
                    GameObject go = null;
                    if (b.superMap == null) {
                        if (superIndex < superMapListObj.Count) {
                            go = superMapListObj[superIndex];
                        } else {
                            go = NGUITools.AddChild(superMapListGrid.gameObject, superMapListMode);
                            superMapListObj.Add(go);
                        }
                        superIndex++;
                        go.SetActive(true);
                    }
                    else {

                        if (mapIndex < mapListObj.Count) {
                            go = mapListObj[mapIndex];
                        } else {
                            go = NGUITools.AddChild(mapListGrid.gameObject, mapListMode);
                            mapListObj.Add(go);
                        }
                        mapIndex++;
                        // Inner rows are visible only while their superMap is open, which the
                        // mapId 0 handler below switches.
                        go.SetActive(b.superMap.isOpen);

                    }
                    
                    b.obj = go;
                    UIToggle toggle = go.GetComponent<UIToggle>();

                    if (b.superMap != null && b.diff==0)
                    {
                        go.SetActive(b.superMap.isOpen);
                    }

                    // Refresh passes stop here, so labels, toggle handlers and scaling are set up
                    // only once per opening.
                    if (!isInit)
                        continue;

                    // Rows with mapId 0 act as group headers and lose UIToggledObjects, so
                    // selecting them does not drive the linked objects.
                    if (b.mapId == 0)
                        toggle.gameObject.RemoveComponent<UIToggledObjects>();
                    

                    UISprite sprite = go.GetComponent<UISprite>();
                    UILabel label = go.FindInChild<UILabel>("name");
                    UILabel label1 = go.FindInChild<UILabel>("sp/selectname");
                    label1.text = b.mapName;
                    label.text = b.mapName;
                    List<TeampMap> maplist = list;
                    // Three selection cases. mapId 0 expands its group; an entry with diff 0 is a
                    // final pick that closes the panels; any other entry is picked and the
                    // difficulty row opens while the panels stay shown.
                    toggle.onStateChange = delegate(bool state)
                    {
                        if (state)
                        {
                            if (b.mapId == 0)
                            {
                                b.isOpen = true;
                                mapList.SetActive(true);
                                UpdateMapList(maplist, false);
                                btn_match.SetActive(false);
                            }
                            else if (b.diff == 0)
                            {
                                mapList.SetActive(false);
                                superMapList.SetActive(false);
                                btn_choose.label.text = b.mapName;

                                // An entry with mapId 1 is requested as 0 rather than 1.
                                if (b.mapId == 1) {
                                    selectMapID = 0;
                                } else {

                                    selectMapID = b.mapId;
                                }
                                Singleton<TeamControl>.Instance.GetTeamList(selectMapID);

                                if (curMap != null && !curMap.obj.activeInHierarchy)
                                {
                                    UIToggle toggle1 = curMap.obj.GetComponent<UIToggle>();
                                    toggle1.optionCanBeNone = true;
                                    toggle1.value = false;
                                    toggle1.optionCanBeNone = false;
                                }

                                curMap = b;

                                btn_match.SetActive(b.is_match);
                            }
                            else
                            {
                                btn_choose.label.text = b.mapName;

                                selectMapID = b.mapId;

                                Singleton<TeamControl>.Instance.GetTeamList(selectMapID);

                                if (curMap != null && !curMap.obj.activeInHierarchy)
                                {
                                    UIToggle toggle1 = curMap.obj.GetComponent<UIToggle>();
                                    toggle1.optionCanBeNone = true;
                                    toggle1.value = false;
                                    toggle1.optionCanBeNone = false;
                                }

                                curMap = b;
                                btn_match.SetActive(b.is_match);

                                UpdateDiff(curMap.diff);
                            }
                        }
                        else
                        {
                            // Turning a header off collapses its group by clearing isOpen and
                            // refreshing visibility.
                            if (b.mapId == 0 && b.isOpen)
                            {
                                b.isOpen = false;
                                UpdateMapList(maplist, false);
                            }
                        }
                    };

                    if (b.superMap != null)
                    {
                        go.SetActive(b.superMap.isOpen);
                        // Inner rows are drawn at 90 percent scale.
                        go.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
                    }
                }
                else
                {
                    mapListObj[i].SetActive(false);
                }

            }
            //重新排序
            mapListGrid.Reposition();

            // A preselection matches the first list entry whose mapId is initMapId, initMapId
            // minus 1 or initMapId minus 2. With initMapId 12, an entry with mapId 10 qualifies,
            // and the clone then carries id 12. initMapId is cleared so later rebuilds do not
            // repeat it.
            if (initMapId != 0)
            {
                curMap = list.Find(o => { return o.mapId == initMapId - 1 || o.mapId == initMapId - 2 || o.mapId == initMapId; });
                TeampMap t = curMap.Clone();
                t.mapId = initMapId;
                curMap = t;
                selectMapID = initMapId;
                btn_choose.label.text = BaseDataMgr.instance.GetDataById<SysMapVo>(curMap.mapId).name;
                btn_match.SetActive(curMap.is_match);
                initMapId = 0;
            }
        }

        /// <summary>
        /// 点击时把按钮滚动到视图的中心
        /// </summary>
        private void OnCenter(GameObject obj)
        {
            UIPanel sp = NGUITools.FindInParents<UIPanel>(obj);

            if (sp != null && sp.clipping != UIDrawCall.Clipping.None)
            {
                UIScrollView ss = sp.GetComponent<UIScrollView>();
                Vector4 cr = sp.finalClipRegion;

                // Figure out the difference between the chosen child and the panel's center in local coordinates

                Vector3 pos =  -sp.cachedTransform.InverseTransformPoint(obj.transform.position);
                // Offsets below 220 on y leave the panel where it is; x is reset to the panel's
                // own x so the spring moves only vertically.
                if (pos.y < 220)
                    return;
                pos.x = sp.cachedTransform.localPosition.x;

                // Spring the panel to this calculated position
                SpringPanel.Begin(sp.cachedGameObject, pos, 100f);
            }
        }


        private void UpdateTeamList(List<PTeamSnapshot> list)
        {
            // Same pooling as the map grid: rows are reused by index, cloned from the template
            // when the pool is short, and hidden when beyond the list.
            for(int i=0;i<list.Count || i<teamListObj.Count;i++)
            {
                if (i < list.Count)
                {
                    PTeamSnapshot team = list[i];
                    GameObject go = null;
                    if (i < teamListObj.Count)
                    {
                        go = teamListObj[i];
                    }
                    else
                    {
                        go = NGUITools.AddChild(teamListGrid.gameObject, teamListMode);
                        teamListObj.Add(go);
                    }
                    go.SetActive(true);
                    go.FindInChild<UILabel>("name").text = team.name;
                    go.FindInChild<UILabel>("lvl").text = team.lvl + "级";
                    go.FindInChild<UISprite>("item").SetHeadIcon(team.customIcon, team.job, team.sex, team.turnLvl, true);
                    go.FindInChild<UILabel>("map").text = BaseDataMgr.instance.GetDataById<SysMapVo>(team.mapId).name;
                    // Draws memberSum slot icons and fills the first memberNum; with 4 slots and 2
                    // members, slots 0 and 1 get image_renwu_1 and slots 2 and 3 get
                    // image_renwu_2.
                    for(int j=0;j<team.memberSum;j++)
                    {
                        if (j < team.memberNum)
                        {
                            go.FindInChild<UISprite>("num/" + j).spriteName = "image_renwu_1";
                        }
                        else
                        {
                            go.FindInChild<UISprite>("num/" + j).spriteName = "image_renwu_2";
                        }
                    }

                    // team is declared inside the loop, so each join button applies to its own
                    // row's team id and marks TeamMode as joining.
                    go.FindInChild<Button>("btn_join").onClick = delegate(GameObject o) 
                    { 
                        Singleton<TeamControl>.Instance.ApplyTeam(team.id);
                        Singleton<TeamMode>.Instance.isJoin = true;
                    };
                }
                else
                {
                    teamListObj[i].SetActive(false);
                }
            }
            //重新排序
            teamListGrid.Reposition();
        }

        public void OpenView(uint initMapId = 0)
        {
            // A player who already has a team gets TeamInfoView instead; this view is closed if it
            // was open. Otherwise initMapId is stored so UpdateMapList can preselect it after
            // opening.
            if (Singleton<TeamMode>.Instance.MyTeamInfo == null)
            {
                this.initMapId = initMapId;
                base.OpenView();
            }
            else
            {
                if (IsOpened)
                    CloseView();

                Singleton<TeamInfoView>.Instance.OpenView();
            }
        }

        void eme(GameObject o)
        {
            CloseView();
        }
    }
}
