/*
 * Shows the player's team in a middle-layer panel. Each member row gets a name, a level, a
 * follow-state label and a rotatable 3D model. A leader can pick the target map through a
 * super-map list, a sub-map list and a difficulty list, and can set a level range by dragging two
 * label columns. OpenView stores the team, the exp rate and an ownership flag before the base view
 * opens, and HandleAfterOpenView builds every list from them; later team changes arrive through
 * the TeamMode event and redraw the rows. Map and level choices go out through
 * TeamControl.ChangeMap, and their checks rely on the member level extremes that UpdateTeamList
 * collects.
 */
using System.Collections.Generic;

using com.game.data;
using com.game.Public.Message;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.character;

using Com.Game.Module.TeamCopy;
using PCustomDataType;

using UnityEngine;

namespace com.game.module.Team
{
    class TeamInfoView : BaseView<TeamInfoView>
    {

        #region 常量
        /// <summary>
        /// UpdateTeamList overwrites this with the lowest member level, so it holds 3150, the top
        /// of the level columns, only until the first team list is drawn. A proposed lower bound
        /// above it is rejected, and so is a map whose level is above it.
        /// </summary>
        private float minLvl = 3150f;
        #endregion

        #region 变量
        private UIGrid teamListGrid;
        private GameObject teamListMode;
        private List<GameObject> teamListObj = new List<GameObject>();
        /// <summary>
        /// Three slot markers and their invite buttons. UpdateMyTeam marks slot i as filled when
        /// the team has more than i + 1 members; otherwise it shows that slot's add button.
        /// </summary>
        private UISprite[] num = new UISprite[3];
        private Button[] addList = new Button[3];

        private Button btn_match;
        private Button btn_cf;
        private Button btn_rmcf;
        private Button btn_change;
        private Button btn_Inv;
        private Button btn_Inv2;
        private Button btn_list;
        private Button btn_target;
        private Button btn_lvl;
        private Button btn_quit;

        private UILabel target;
        private UILabel lvl;

        private UILabel labExp;

        //申请列表小红点
        private GameObject objTips;

        private UIToggle togAuto;
        /// <summary>
        /// Label columns under lvlList/max and lvlList/min. InstantiateData redraws them around the
        /// current upper and lower bound.
        /// </summary>
        private UILabel[] max;
        private UILabel[] min;

        /// <summary>
        /// Bounds being edited by dragging. LvlListClose checks them and either commits them into
        /// lowCur/hightCur or rolls them back.
        /// </summary>
        private float lowLvl;
        private float hightLvl;

        /// <summary>
        /// Last accepted bounds. They are sent with ChangeMap and are used to restore the columns
        /// after a rejected edit.
        /// </summary>
        private float lowCur;
        private float hightCur;

        /// <summary>
        /// Highest member level from UpdateTeamList; a proposed upper bound below it is rejected.
        /// </summary>
        private float maxLvl;
        #endregion

        #region 地图列表
        private UIGrid mapListGrid;
        private UIGrid superMapListGrid;
        private GameObject mapListMode;
        private GameObject superMapListMode;
        private GameObject superMapList;
        private GameObject mapList;
        private GameObject diffList;
        private List<GameObject> mapListObj = new List<GameObject>();
        private List<GameObject> superMapListObj = new List<GameObject>();
        private List<GameObject> diffListObj = new List<GameObject>();
        private Button btn_chooseMap;
        private TeamMemberSocialView SocialView;
        /// <summary>
        /// Map id passed to ChangeMap. It is reset from the team info on each UpdateMapList and set
        /// again by every accepted map or difficulty pick.
        /// </summary>
        private uint selectMapID;
        private int curMapLvl;
        #endregion

        #region LifeCycle
        /// <summary>
        /// Map entry the team is aimed at. After a difficulty pick it is a clone whose mapId is
        /// that difficulty's id.
        /// </summary>
        private TeampMap curMap = null;
        /// <summary>
        /// Running counts of reused or created objects in the sub-map and super-map pools during
        /// one UpdateMapList pass.
        /// </summary>
        private int mapIndex;
        private int superIndex;
        /// <summary>
        /// Last accepted map toggle. A rejected pick switches it back on so that the selection does
        /// not stay on the refused entry.
        /// </summary>
        private UIToggle lastToggle;
        #endregion

        /// <summary>
        /// Set to true when a rejected pick re-selects lastToggle. A nested UpdateMapList then
        /// hides entries through a zero-delay vp_Timer call, and every UpdateMapList clears this
        /// flag at its end.
        /// </summary>
        private bool needVp = false;
        /// <summary>
        /// Next Time.time at which Update refreshes the apply-list tip, which makes the check run
        /// once per second.
        /// </summary>
        private float nextTime;

        public override string url
        {
            get
            {
                return ("UI/team/TeamInfoView.assetbundle");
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

        public override bool IsHideMainView
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Set from outside before the view opens. When it is true and MapParser reports
        /// isDreamDemon, the near-player invite view opens as well; HandleBeforeCloseView clears
        /// it.
        /// </summary>
        public bool isMyCreateTeam = false;
        private bool meIsLeader = false;
        /// <summary>
        /// Leader's map and instance, copied in UpdateTeamList so that each member's state label
        /// can tell whether that member is with the leader.
        /// </summary>
        private uint leaderMapId;
        private uint leaderInstance = 0;
        private PTeam teamInfo;
        /// <summary>
        /// Exp bonus rate handed to OpenView and shown as a percentage after opening.
        /// </summary>
        private uint expAdd;

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (go) =>
            {
                CloseView();
            };

            #region level list
            // Dragging a column steps the bound held in the field. The lambda runs on this
            // instance, so ref reaches hightLvl itself, and max is read only at drag time, after
            // the next line has filled it.
            UIEventListener.Get(FindChild("lvlList/max")).onDrag = (go, d) =>
            {
                OnItem(go, d, max, ref hightLvl, 1, 3150);
            };
            max = FindChild("lvlList/max").GetComponentsInChildren<UILabel>();
            UIEventListener.Get(FindChild("lvlList/min")).onDrag = (go, d) =>
            {
                OnItem(go, d, min, ref lowLvl, 1, 3150);
            };
            min = FindChild("lvlList/min").GetComponentsInChildren<UILabel>();
            #endregion

            #region team list
            teamListGrid = FindInChild<UIGrid>("teamlist/grid");
            // Row 0 is the template that UpdateTeamList clones when the team has more members than
            // the grid already holds.
            teamListMode = FindChild("teamlist/grid/0");
            teamListObj.Clear();
            for (int i = 0; i < teamListGrid.transform.childCount; i++)
            {
                teamListObj.Add(teamListGrid.transform.GetChild(i).gameObject);
            }
            #endregion

            #region 地图列表

            mapListGrid = FindInChild<UIGrid>("superMapList/mapList/mapList/grid");
            superMapListGrid = FindInChild<UIGrid>("superMapList/superMapList/grid");
            // After each rebuild, the grid's Reposition resets its scroll view, so a changed list
            // opens at its start.
            mapListGrid.onReposition = new UIGrid.OnReposition(FindInChild<UIScrollView>("superMapList/mapList/mapList").ResetPosition);
            superMapListGrid.onReposition = new UIGrid.OnReposition(FindInChild<UIScrollView>("superMapList/superMapList").ResetPosition);
            mapList = FindChild("superMapList/mapList");
            superMapList = FindChild("superMapList");
            // Both templates are hidden and kept as the first pooled object; UpdateMapList shows
            // them again when it reuses them.
            mapListMode = FindChild("superMapList/mapList/mapList/grid/0");
            mapListMode.SetActive(false);
            superMapListMode = FindChild("superMapList/superMapList/grid/0");
            superMapListMode.SetActive(false);
            mapListObj.Clear();
            superMapListObj.Clear();
            mapListObj.Add(mapListMode);
            superMapListObj.Add(superMapListMode);
            // btn_chooseMap and btn_target find the same button: a click opens the map lists, and
            // its label shows the target map.
            btn_chooseMap = FindInChild<Button>("btn_target");
            btn_chooseMap.onClick = OnChoose;
            btn_target = FindInChild<Button>("btn_target");
            target = btn_target.FindInChild<UILabel>("label");
            btn_lvl = FindInChild<Button>("btn_lvl");
            lvl = btn_lvl.FindInChild<UILabel>("label");
            // Only the leader can open the level picker; LvlListClose hides it again and checks
            // the new range.
            btn_lvl.onClick = (go) =>
            {
                if (!meIsLeader)
                    return;
                FindChild("lvlList").SetActive(true);
            };
            FindInChild<Button>("lvlList/close").onClick = LvlListClose;
            FindInChild<Button>("superMapList/close").onClick = (go) =>
            {
                superMapList.SetActive(false);
                mapList.SetActive(false);
            };
            #endregion

            labExp = FindInChild<UILabel>("expAddList/exp");

            #region  左侧按钮组

            btn_match = FindInChild<Button>("btn_match");
            btn_match.onClick = OnMatch;
            btn_cf = FindInChild<Button>("left/btn_cf");
            // A click from the leader calls the members to follow; a click from a member follows
            // the leader. UpdateButton shows this button only to non-leaders.
            btn_cf.onClick = (go) =>
            {
                if (meIsLeader)
                    Singleton<TeamControl>.Instance.CallFollow();
                else
                    Singleton<TeamControl>.Instance.FollowLeader();
            };
            btn_rmcf = FindInChild<Button>("left/btn_rmcf");
            btn_rmcf.onClick = (go) =>
            {
                if (meIsLeader)
                    Singleton<TeamControl>.Instance.CallOffFollow();
                else
                    Singleton<TeamControl>.Instance.ExitFollow();
            };
            btn_Inv2 = FindInChild<Button>("left/btn_Inv2");
            btn_Inv2.onClick = (go) =>
            {
                Singleton<TeamControl>.Instance.Invite(1, 0);
            };
            btn_list = FindInChild<Button>("left/btn_list");
            btn_list.onClick = (go) =>
            {
                Singleton<TeamAppliedListView>.Instance.OpenView();
            };
            objTips = FindChild("left/btn_list/tips");
            btn_quit = FindInChild<Button>("btn_quit");
            // QuitTeam is sent first and TeamMode.isExit is set after it; the view is not closed
            // here.
            btn_quit.onClick = (go) =>
            {
                Singleton<TeamControl>.Instance.QuitTeam();
                Singleton<TeamMode>.Instance.isExit = true;
            };

            #endregion

            SocialView = new TeamMemberSocialView();
            SocialView.buildView(FindChild("social"));

            togAuto = FindInChild<UIToggle>("auto");
            togAuto.onStateChange = OnAuto;

            // Sprites named 1 to 3 under expAddList/num fill num[0] to num[2].
            for (int i = 0; i < 3; i++)
            {
                num[i] = FindInChild<UISprite>("expAddList/num/" + (i + 1));
            }

            for (int i = 0; i < 3; i++)
            {
                addList[i] = FindInChild<Button>("addList/" + i);
                // Every add button opens the invite view on its friend tab; the slot index plays
                // no part.
                addList[i].onClick = (go) =>
                {
                    Singleton<TeamInviteView>.Instance.OpenView(TeamInviteView.ToggleType.Friend);
                };
            }

            #region 难度
            // Children named 0, 1 and 2. UpdateDiff shows them up to the map's difficulty.
            diffList = FindChild("superMapList/mapList/diffList");
            for (int i = 0; i < 3; i++)
            {
                diffListObj.Add(FindChild("superMapList/mapList/diffList/diffList/" + i));
            }
            #endregion
        }
        /// <summary>
        /// Opens the difficulty list for curMap, showing options 0 through diff and hiding the
        /// rest, so diff 1 shows two options. Each shown toggle's handler is reassigned rather than
        /// added, so repeated calls do not stack handlers.
        /// </summary>
        private void UpdateDiff(uint diff)
        {
            diffList.transform.localScale = Vector3.one;
            for (int i = 0; i < 3; i++)
            {
                UIToggle tog = diffListObj[i].GetComponent<UIToggle>();
                // A grouped UIToggle cannot be switched off unless optionCanBeNone is on, so the
                // flag is raised only for this reset and lowered again; the same pattern clears
                // toggles elsewhere in this class.
                tog.optionCanBeNone = true;
                tog.value = false;
                tog.optionCanBeNone = false;

                if (i <= diff)
                {
                    diffListObj[i].transform.localScale = Vector3.one;
                    NGUITools.FindInChild<UIToggle>(diffListObj[i], null).onStateChange = (b) =>
                    {
                        if (b)
                        {
                            // The chosen map id is curMap.mapId plus the number in the fired
                            // toggle's name; for example, base 1000 with option 2 gives 1002.
                            SysMapVo map = BaseDataMgr.instance.GetDataById<SysMapVo>(curMap.mapId + uint.Parse(UIToggle.current.name));
                            mapList.SetActive(false);
                            superMapList.SetActive(false);
                            diffList.transform.localScale = Vector3.zero;
                            btn_chooseMap.label.text = map.name;
                            selectMapID = (uint)map.id;

                            Singleton<TeamControl>.Instance.GetTeamList(selectMapID);

                            // If the previously chosen entry is hidden, its toggle is cleared so
                            // it does not keep a stale selection.
                            if (curMap != null && !curMap.obj.activeInHierarchy)
                            {
                                UIToggle tomp = curMap.obj.GetComponent<UIToggle>();
                                tomp.optionCanBeNone = true;
                                tomp.value = false;
                                tomp.optionCanBeNone = false;
                            }

                            TeampMap cloneMap = curMap.Clone();
                            cloneMap.mapId = selectMapID;
                            curMap = cloneMap;

                            btn_match.SetActive(curMap.is_match && !Singleton<TeamMode>.Instance.IsTeamFull());

                            // A map whose level is above the current lower bound raises that bound
                            // to the map level and resets the upper bound to 1050, redrawing both
                            // columns. The range is then sent with ChangeMap as ushort values.
                            if (map.lvl > lowCur)
                            {
                                lowCur = lowLvl = map.lvl;
                                hightCur = hightLvl = 1050;
                                InstantiateData(min, (int)lowCur, 1, 3150);
                                InstantiateData(max, (int)hightCur, 1, 3150);
                            }
                            Singleton<TeamControl>.Instance.ChangeMap(selectMapID, (ushort)lowCur, (ushort)hightCur);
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
        /// A state of 1 is treated as matching, so the same button cancels the match; otherwise it
        /// starts a match on curMap's id. UpdateButton sets the button label to match that state.
        /// </summary>
        private void OnMatch(GameObject go)
        {
            if (teamInfo.state == 1)
                Singleton<TeamCopyMode>.Instance.CancelMatch();
            else
            {
                Singleton<TeamCopyMode>.Instance.mapId = curMap.mapId;
                Singleton<TeamCopyMode>.Instance.Match(curMap.mapId);
            }
        }

        #region 等级
        /// <summary>
        /// Checks the dragged range when the picker closes. Example: with members at levels 30 and
        /// 45 and a level-20 map, a low bound of 40 fails (it is above the lowest member), a high
        /// bound of 40 fails (it is below the highest), and the range 25 to 50 is accepted.
        /// </summary>
        private void LvlListClose(GameObject go)
        {
            // With no curMap, the map level comes from the team's own map id.
            if (curMap == null)
                curMapLvl = BaseDataMgr.instance.GetDataById<SysMapVo>(Singleton<TeamMode>.Instance.MyTeamInfo.mapId).lvl;
            else
                curMapLvl = curMap.lvl;

            // The close button sits directly under lvlList, so this hides the whole picker.
            go.transform.parent.gameObject.SetActive(false);
            // On rejection, both columns are redrawn from the last accepted bounds and nothing is
            // sent.
            if (lowLvl >= hightLvl || lowLvl < curMapLvl || lowLvl > minLvl || hightLvl < maxLvl)
            {
                MessageManager.Show(LanguageManager.GetWord("TeamInfoView_1400"), MessageManager.ShowType.NORMAL);
                hightLvl = hightCur;
                lowLvl = lowCur;
                InstantiateData(min, (int)lowCur, 1, 3150);
                InstantiateData(max, (int)hightCur, 1, 3150);
                return;
            }
            lowCur = lowLvl;
            hightCur = hightLvl;
            Singleton<TeamControl>.Instance.ChangeMap(selectMapID, (ushort)lowCur, (ushort)hightCur);
        }
        #endregion
        #region 地图列表
        /// <summary>
        /// Leader only. Toggles the super-map list and, when closing it, also hides the sub-map and
        /// difficulty lists. Either way it then clears every super-map toggle so that a header can
        /// be picked again.
        /// </summary>
        private void OnChoose(GameObject go)
        {
            if (!meIsLeader)
                return;
            if (superMapList.gameObject.activeSelf)
            {
                superMapList.SetActive(false);
                mapList.SetActive(false);
                diffList.transform.localScale = Vector3.zero;
            }
            else
                superMapList.SetActive(true);
            for (int i = 0; i < superMapListObj.Count; i++)
            {
                UIToggle tog = superMapListObj[i].GetComponent<UIToggle>();
                tog.optionCanBeNone = true;
                tog.value = false;
                tog.optionCanBeNone = false;
            }
        }

        /// <summary>
        /// Lays the maps out over two pooled lists. Entries with no superMap go to the super-map
        /// grid and the rest go to the sub-map grid, reusing objects in order and cloning a
        /// template when a pool runs short. With isInit false it only reassigns objects and
        /// visibility, keeping the labels and handlers set on the first pass.
        /// </summary>
        private void UpdateMapList(List<TeampMap> list, bool isInit = true)
        {
            selectMapID = Singleton<TeamMode>.Instance.MyTeamInfo.mapId;
            // RemoveAll edits the passed list in place, so entries named 全部 are dropped from it.
            list.RemoveAll(i => i.mapName == "全部");

            mapIndex = 0;
            superIndex = 0;

            // Runs to the longer of list and mapListObj; indexes past the end of list hide the
            // mapListObj entry at the same index.
            for (int i = 0; i < list.Count || i < mapListObj.Count; i++)
            {
                if (i < list.Count)
                {
                    TeampMap map = list[i];
                    GameObject go = null;

                    if (map.superMap == null)
                    {
                        if (superIndex < superMapListObj.Count)
                            go = superMapListObj[superIndex];
                        else
                        {
                            go = NGUITools.AddChild(superMapListGrid.gameObject, superMapListMode);
                            superMapListObj.Add(go);
                        }
                        superIndex++;
                        go.SetActive(true);
                    }
                    else
                    {
                        if (mapIndex < mapListObj.Count)
                            go = mapListObj[mapIndex];
                        else
                        {
                            go = NGUITools.AddChild(mapListGrid.gameObject, mapListMode);
                            mapListObj.Add(go);
                        }
                        mapIndex++;
                        // Sub-map entries are shown only while their super map is open. When
                        // needVp is set, hiding waits for a zero-delay vp_Timer call.
                        if (map.superMap.isOpen)
                            go.SetActive(map.superMap.isOpen);
                        else
                            if (needVp)
                                vp_Timer.In(0f, () => { go.SetActive(false); });
                            else
                                go.SetActive(false);
                    }

                    map.obj = go;
                    if (map.superMap != null)
                    {
                        if (map.superMap.isOpen)
                            go.SetActive(true);
                        else
                            if (needVp)
                                vp_Timer.In(0f, () => { go.SetActive(false); });
                            else
                                go.SetActive(false);
                    }
                    UIToggle toggle = go.GetComponent<UIToggle>();
                    // Without init, the labels and handlers from the first pass stay in place;
                    // this also skips the scaling at the end of the loop.
                    if (!isInit)
                        continue;

                    // A mapId of 0 marks a super-map header, and its UIToggledObjects component is
                    // removed.
                    if (map.mapId == 0)
                        NGUITools.RemoveComponent<UIToggledObjects>(toggle.gameObject);
                    UISprite sp = go.GetComponent<UISprite>();
                    UILabel label_1 = NGUITools.FindInChild<UILabel>(go, "name");
                    UILabel label_2 = NGUITools.FindInChild<UILabel>(go, "sp/selectname");
                    label_2.text = map.mapName;
                    label_1.text = map.mapName;

                    // Captures the list so that a header click can rebuild from the same entries.
                    List<TeampMap> maplist = list;
                    toggle.onStateChange = (s) =>
                    {
                        if (s)
                        {
                            // Opening a header marks it open, shows the sub-map list and rebuilds
                            // with isInit false so that its sub-maps become visible.
                            if (map.mapId == 0)
                            {
                                map.isOpen = true;
                                mapList.SetActive(true);
                                UpdateMapList(maplist, false);
                            }
                            else
                            {
                                // A diff of 0 means a map with no difficulty choice, which is
                                // applied at once. Other maps request the team list through
                                // GetTeamList and open UpdateDiff.
                                if (map.diff == 0)
                                {
                                    int lvl = BaseDataMgr.instance.GetMapVo(map.mapId).lvl;
                                    // A map above the lowest member's level is refused: a message
                                    // is shown, lastToggle is switched back on, and the lists are
                                    // hidden on a zero-delay vp_Timer call.
                                    if (lvl > minLvl)
                                    {
                                        MessageManager.Show(LanguageManager.GetWord("TeamInfoView_1500"), MessageManager.ShowType.NORMAL);
                                        this.needVp = true;
                                        this.lastToggle.value = true;
                                        vp_Timer.In(0f, () => { mapList.SetActive(false); superMapList.SetActive(false); });
                                        return;
                                    }
                                    mapList.SetActive(false);
                                    superMapList.SetActive(false);
                                    btn_chooseMap.label.text = map.mapName;
                                    selectMapID = map.mapId;
                                    // ChangeMap is sent only when the map or the bounds differ
                                    // from the team info, so re-picking the current map sends
                                    // nothing.
                                    if (lowCur != Singleton<TeamMode>.Instance.MyTeamInfo.minLvl || hightCur != Singleton<TeamMode>.Instance.MyTeamInfo.maxLvl || selectMapID != Singleton<TeamMode>.Instance.MyTeamInfo.mapId)
                                    {
                                        if (lvl > lowCur)
                                        {
                                            lowCur = lowLvl = lvl;
                                            hightCur = hightLvl = 1050;
                                            InstantiateData(min, (int)lowCur, 1, 3150);
                                            InstantiateData(max, (int)hightCur, 1, 3150);
                                        }
                                        Singleton<TeamControl>.Instance.ChangeMap(selectMapID, (ushort)lowCur, (ushort)hightCur);
                                    }

                                    if (curMap != null && curMap.obj && !curMap.obj.activeInHierarchy)
                                    {
                                        UIToggle tomp = curMap.obj.GetComponent<UIToggle>();
                                        tomp.optionCanBeNone = true;
                                        tomp.value = false;
                                        tomp.optionCanBeNone = false;
                                    }
                                    curMap = map;
                                    btn_match.SetActive(map.is_match && !Singleton<TeamMode>.Instance.IsTeamFull());

                                    // lastToggle moves only on an accepted diff-0 pick.
                                    if (UIToggle.current != null)
                                        lastToggle = UIToggle.current;
                                }
                                else
                                {
                                    btn_chooseMap.label.text = map.mapName;
                                    selectMapID = map.mapId;
                                    Singleton<TeamControl>.Instance.GetTeamList(selectMapID);

                                    if (curMap != null && curMap.obj != null && !curMap.obj.activeInHierarchy)
                                    {
                                        UIToggle tomp = curMap.obj.GetComponent<UIToggle>();
                                        tomp.optionCanBeNone = true;
                                        tomp.value = false;
                                        tomp.optionCanBeNone = false;
                                    }
                                    curMap = map;
                                    btn_match.SetActive(map.is_match && !Singleton<TeamMode>.Instance.IsTeamFull());
                                    // Example: diff 2 shows all three difficulty options.
                                    UpdateDiff(curMap.diff);
                                }
                            }
                        }
                        else
                            if (map.mapId == 0 && map.isOpen)
                                map.isOpen = false;
                    };
                    // Sub-map entries are drawn at 0.9 scale.
                    if (map.superMap != null)
                    {
                        go.SetActive(map.superMap.isOpen);
                        go.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
                    }
                }
                else
                {
                    mapListObj[i].SetActive(false);
                }
            }
            needVp = false;
            // Repositioning also resets the scroll view through onReposition.
            mapListGrid.Reposition();
        }

        #endregion

        /// <summary>
        /// Steps a level column by one notch. The step is 1 below 150, 50 up to 500 and 100 above,
        /// and on 150 and 500 it depends on direction: from 150, up gives 200 and down gives 149.
        /// Values wrap, so 1 stepped down becomes max and anything past max becomes min.
        /// </summary>
        private void OnItem(GameObject go, Vector2 delta, UILabel[] labs, ref float item, int min, int max)
        {
            // Any drag without upward y, including zero, counts as a step down.
            int offset = delta.y > 0 ? 1 : -1;
            float step = 0;
            if (item < 150)
                step = 1;
            else if (item == 150)
                step = offset < 0 ? 1 : 50;
            else if (item < 500)
                step = 50;
            else if (item == 500)
                step = offset < 0 ? 50 : 100;
            else
                step = 100;

            if (offset < 0)
            {
                offset = -offset;
                step = -step;
            }
            // offset is always 1 at this point, so the loop runs once, with wrapping applied after
            // the step.
            for (int i = 0; i < offset; i++)
            {
                item = item + step;
                if (item > max)
                    item = min;
                else if (item < min)
                    item = max;
            }
            InstantiateData(labs, (int)item, min, max);
        }

        /// <summary>
        /// Fills the labels starting one step below dat and stepping upward. With three labels, 200
        /// reads 150, 200, 250. A start below min wraps to max, so 1 reads 3150, 1, 2.
        /// </summary>
        private void InstantiateData(UILabel[] labs, int dat, int min, int max)
        {
            if (dat <= 150)
                dat -= 1;
            else if (dat < 500)
                dat -= 50;
            else
                dat -= 100;
            if (dat < min)
                dat = max;
            for (int i = 0; i < labs.Length; i++)
            {
                labs[i].text = dat.ToString();
                if (dat >= 500)
                    dat += 100;
                else if (dat >= 150)
                    dat += 50;
                else
                    dat += 1;
                if (dat > max)
                    dat = min;
            }
        }

        private void OnAuto(bool state)
        {
            Singleton<TeamControl>.Instance.SetAutoJoin(state);
        }

        /// <summary>
        /// Throttled to once per second by nextTime.
        /// </summary>
        public override void Update()
        {
            if (Time.time > nextTime)
            {
                nextTime = Time.time + 1;
                objTips.SetActive(Singleton<TeamMode>.Instance.IsShowApplyTips);
            }
        }

        /// <summary>
        /// Runs after OpenView has stored the fields. UpdateMyTeam goes first because it sets
        /// curMap, tagMap and meIsLeader; the level columns are then reset from the team's own
        /// bounds.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            SocialView.Hide();
            UpdateMyTeam(teamInfo);
            UpdateExp(expAdd);
            UpdateAuto();
            UpdateMapList(Singleton<TeamMode>.Instance.GetTeampMapList());
            // The first super-map toggle becomes both lastToggle and UIToggle.current, so a
            // rejected pick has something to fall back to.
            lastToggle = UIToggle.current = superMapListObj[0].GetComponent<UIToggle>();

            lowCur = lowLvl = Singleton<TeamMode>.Instance.MyTeamInfo.minLvl;
            hightCur = hightLvl = Singleton<TeamMode>.Instance.MyTeamInfo.maxLvl;
            InstantiateData(min, (int)lowCur, 1, 3150);
            InstantiateData(max, (int)hightCur, 1, 3150);

            if (MapParser.Instance.isDreamDemon && isMyCreateTeam)
            {
                Singleton<TeamInviteView>.Instance.OpenView(TeamInviteView.ToggleType.Near);
            }

            transform.localPosition = 40 * Vector3.right;
        }

        /// <summary>
        /// Only the leader sees the auto-join toggle, which is set from the team's autoJoin; with
        /// no team it is hidden.
        /// </summary>
        public void UpdateAuto()
        {
            if (Singleton<TeamMode>.Instance.MyTeamInfo != null && Singleton<TeamMode>.Instance.IsLeader())
            {
                togAuto.value = Singleton<TeamMode>.Instance.MyTeamInfo.autoJoin;
                togAuto.SetActive(true);
            }
            else
                togAuto.SetActive(false);
        }

        protected override void HandleBeforeCloseView()
        {
            isMyCreateTeam = false;
            // Disposes every member model still held when the view closes.
            for (int i = 0; i < modelList.Length; i++)
            {
                if (modelList[i] != null)
                    modelList[i].Dispose();
            }
        }

        /// <summary>
        /// Must be paired with CancelUpdateHandler so that a closed view stops receiving team
        /// updates.
        /// </summary>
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
            // Reacts only to TeamMode events, and only in a view opened for the player's own team.
            // Code 4 carries a PTeam, where null closes the view; code 6 carries the exp rate as a
            // uint.
            if (sender == Singleton<TeamMode>.Instance && isMyTeam)
            {
                if (code == 4)
                {
                    PTeam info = (PTeam)param;
                    if (info == null)
                        CloseView();
                    else
                    {
                        teamInfo = info;
                        UpdateMyTeam(info);
                    }
                }
                else if (code == 6)
                {
                    UpdateExp((uint)param);
                }
            }
        }

        private void UpdateExp(uint exp)
        {
            // For an exp of 20 this reads EXP+20%.
            labExp.text = "EXP+" + exp + "%";
        }

        private void UpdateMyTeam(PTeam teamInfo)
        {
            List<TeampMap> list = Singleton<TeamMode>.Instance.GetTeampMapList();
            // With no entry for the team's map id, the entry one id lower is tried; for example,
            // 1001 falls back to 1000.
            tagMap = list.Find(l => l.mapId == teamInfo.mapId);
            if (tagMap == null)
                tagMap = list.Find(l => l.mapId == teamInfo.mapId - 1);
            SysMapVo map = BaseDataMgr.instance.GetDataById<SysMapVo>(teamInfo.mapId);
            target.text = map.name;
            curMap = tagMap;
            // Bounds of 0 and 0 replace the target text with a fixed word and leave lvl unchanged.
            if (teamInfo.minLvl == 0 && teamInfo.maxLvl == 0)
                target.text = LanguageManager.GetWord("TeamInfoView_200");
            else
                lvl.text = string.Format(LanguageManager.GetWord("TeamInfoView_300"), teamInfo.minLvl, teamInfo.maxLvl);

            meIsLeader = Singleton<TeamMode>.Instance.IsLeader();
            btn_cf.label.text = (meIsLeader ? LanguageManager.GetWord("TeamInfoView_400") : LanguageManager.GetWord("TeamInfoView_500"));

            UpdateButton(meIsLeader);

            // Slot i counts as filled when the team has more than i + 1 members: with 2 members,
            // slot 0 is filled and slots 1 and 2 show add buttons.
            for (int i = 0; i < 3; i++)
            {
                if (i + 1 < teamInfo.list.Count)
                {

                    num[i].spriteName = "image_renwu_1";
                    addList[i].SetActive(false);
                }
                else
                {
                    addList[i].SetActive(true);
                    num[i].spriteName = "image_renwu_2";
                }
            }
            UpdateTeamList(teamInfo.list, meIsLeader);
        }

        /// <summary>
        /// The match button needs a leader, a set map, a matchable target entry and a team that is
        /// not full. btn_cf is shown only to members, and btn_rmcf stays hidden.
        /// </summary>
        private void UpdateButton(bool meIsLeader)
        {
            btn_match.label.text = teamInfo.state == 1 ? LanguageManager.GetWord("TeamInfoView_600") : LanguageManager.GetWord("TeamInfoView_700");
            btn_match.SetActive(meIsLeader && teamInfo.mapId > 0 && tagMap != null && tagMap.is_match && !Singleton<TeamMode>.Instance.IsTeamFull());

            btn_cf.SetActive(!meIsLeader);
            btn_rmcf.SetActive(false);
            btn_list.SetActive(meIsLeader);
        }

        /// <summary>
        /// List entry for the team's current map, found in UpdateMyTeam and checked by
        /// UpdateButton.
        /// </summary>
        TeampMap tagMap;

        /// <summary>
        /// Requires a member with pos 1, the leader, because the Find result is used without a
        /// check. It also recomputes minLvl and maxLvl from the members, which the level and map
        /// checks rely on.
        /// </summary>
        private void UpdateTeamList(List<PTeamMember> list, bool meIsLeader)
        {
            PTeamMember leader = list.Find(o => o.pos == 1);
            leaderInstance = leader.instance;
            leaderMapId = leader.mapId;

            // Starting at 3150 and 0 lets any member level replace them.
            minLvl = 3150;
            maxLvl = 0;

            for (int j = 0; j < list.Count || j < teamListObj.Count; j++)
            {
                if (j < list.Count)
                {
                    PTeamMember member = list[j];
                    if (member.lvl < minLvl)
                        minLvl = member.lvl;
                    if (member.lvl > maxLvl)
                        maxLvl = member.lvl;

                    GameObject go = null;
                    if (j < teamListObj.Count)
                    {
                        go = teamListObj[j];
                    }
                    else
                    {
                        go = NGUITools.AddChild(teamListGrid.gameObject, teamListMode);
                        teamListObj.Add(go);
                    }
                    UpdatePosState(go, true);
                    // A copy of j, because the click lambda would otherwise see the shared loop
                    // variable's final value.
                    int pos = j;
                    // Each row is renamed to its member's id.
                    go.name = list[j].id.ToString();

                    go.SetActive(true);
                    NGUITools.FindInChild<UILabel>(go, "name").text = member.name;
                    NGUITools.FindInChild<UILabel>(go, "lvl").text = "等级：" + member.lvl + "级";

                    NGUITools.FindInChild<UIWidgetContainer>(go).onClick = (o) =>
                    {
                        SocialView.ShowView(member.id, member.pos == 1, pos);
                    };

                    SysMapVo map = BaseDataMgr.instance.GetDataById<SysMapVo>(member.mapId);
                    // A member counts as with the leader when on a map of type 4, subtype 1, or in
                    // the leader's map and instance. Such a non-leader gets the colour-tagged
                    // MainTeam_500 word when sn is 1, and nothing otherwise. Other non-leaders get
                    // the MainTeam_400 word in another colour, and the leader's label stays empty.
                    if (map.type == 4 && map.subtype == 1 || member.mapId == leaderMapId && member.instance == leaderInstance)
                    {
                        if (member.sn == 1)
                            NGUITools.FindInChild<UILabel>(go, "state").text = member.pos == 1 ? "" : ("[129F31]" + LanguageManager.GetWord("MainTeam_500"));
                        else
                            NGUITools.FindInChild<UILabel>(go, "state").text = string.Empty;
                    }
                    else
                        NGUITools.FindInChild<UILabel>(go, "state").text = member.pos == 1 ? "" : ("[DB0606]" + LanguageManager.GetWord("MainTeam_400"));

                    GameObject model = NGUITools.FindChild(go, "item");
                    SetModel(member, model, j);
                }
                else
                {

                    // Rows with no member hide their parts and dispose the model kept for that
                    // index.
                    UpdatePosState(teamListObj[j], false);
                    if (modelList[j] != null)
                        modelList[j].Dispose();
                }
            }
        }
        /// <summary>
        /// Shows or hides a row's parts and always clears its state label.
        /// </summary>
        private void UpdatePosState(GameObject obj, bool state)
        {
            NGUITools.FindChild(obj, "bg_name1").SetActive(state);
            NGUITools.FindChild(obj, "bg_name2").SetActive(state);
            NGUITools.FindChild(obj, "fazhen").SetActive(state);
            NGUITools.FindChild(obj, "lvl").SetActive(state);
            NGUITools.FindChild(obj, "name").SetActive(state);
            NGUITools.FindChild(obj, "item").SetActive(state);
            NGUITools.FindInChild<UILabel>(obj, "state").text = string.Empty;
        }

        /// <summary>
        /// One model per row index; SetModel replaces the older one and disposes it.
        /// </summary>
        private RoleDisplay[] modelList = new RoleDisplay[4];
        /// <summary>
        /// Builds a player display from the member's job, sex and equipped look, places it under
        /// the row's item node and binds SpinWithMouse so that dragging turns it. The new model is
        /// created before the slot's old one is disposed.
        /// </summary>
        private void SetModel(PTeamMember ts, GameObject go, int index)
        {
            PlayerVo vo = new PlayerVo();
            vo.job = ts.job;
            vo.sex = ts.sex;
            vo.fashionId = ts.fashion;
            vo.HeadId = ts.head;
            vo.HairId = ts.hair;
            vo.HatId = ts.hat;
            vo.GlassesId = ts.glasses;
            vo.WingId = ts.wing;
            vo.WeaponId = ts.weapon;
            RoleDisplay model = DisplayCreater.CreatePlayer(vo, false, LoadModeCallBack);
            model.AddToUINode(go.transform, new Vector3(0, -110, 0), 150, 130, -1, null, 345);

            NGUITools.FindInChild<SpinWithMouse>(go).target = model.transform;
            if (modelList[index] != null)
            {
                modelList[index].Dispose();
                modelList[index] = model;
            }
            else
                modelList[index] = model;
        }

        private void LoadModeCallBack(BaseDisplay go)
        {

        }

        /// <summary>
        /// Without a team, this opens the team select view instead; otherwise it opens for the
        /// player's own team with TeamMode's exp rate.
        /// </summary>
        public void OpenView()
        {
            if (Singleton<TeamMode>.Instance.MyTeamInfo == null)
            {
                Singleton<TeamSelectView>.Instance.OpenView(false, 0);
                return;
            }
            OpenView(Singleton<TeamMode>.Instance.MyTeamInfo, Singleton<TeamMode>.Instance.ExpAddRate, true);
        }

        private bool isMyTeam;

        /// <summary>
        /// The fields must be stored before base.OpenView, because HandleAfterOpenView draws from
        /// teamInfo and expAdd. isMyTeam decides whether later updates are applied.
        /// </summary>
        public void OpenView(PTeam info, uint exp, bool isMyTeam)
        {
            this.teamInfo = info;
            this.expAdd = exp;
            this.isMyTeam = isMyTeam;
            base.OpenView();
        }
    }
}
