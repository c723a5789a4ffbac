/*
 * Drives the server-selection window. It builds a column of tab buttons (my role, recommended, and
 * one tab per block of up to 50 servers in each area) and a list of server entries for the chosen
 * tab, reusing child objects under two NGUI grids. Opening the view draws the tabs and the
 * last-login line, picks a default tab and asks SelectServerControl for the logged-in server list.
 * Answers come back through SelectServerMode.dataUpdated into UpdateServerData, which redraws the
 * list for the tab held in _funcType. Clicking a server entry writes it into LoginView's Info and
 * closes the window.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using com.game.vo;
using com.game.module.test;
using com.u3d.bases.display.controler;
using com.u3d.bases.debug;

namespace com.game.module.login
{
    public class SelectServerView : BaseView<SelectServerView>
    {
        /// <summary>
        /// Which kind of tab is current. MyRole and Recommend map to the two fixed buttons, Normal
        /// to an area tab built at runtime, and None means no tab has been recorded yet.
        /// </summary>
        private enum FuncType
        {
            None = 0,
            MyRole = 1,
            Recommend = 2,
            Normal = 3,
        }
        private Button btn_myRole;
        UILabel lab_title;
        UILabel  lab_myRoleKey;
        private Button btn_recommendServer;
        UILabel lab_recommendSKey;
        UIScrollView sv_func;
        UIScrollView sv_serverItem;
        UIGrid grid_func;
        UIGrid grid_serverItem;

        /// <summary>
        /// go_funcMark is the single selection marker, re-parented under whichever tab was clicked;
        /// go_markRoot is where it is parked while the view closes.
        /// </summary>
        GameObject go_markRoot;
        GameObject go_funcMark;
        GameObject go_serverItemMark;
        /// <summary>
        /// Templates cloned when a grid has fewer children than the items it must show; existing
        /// clones are reused rather than destroyed.
        /// </summary>
        GameObject temp_funcBtn;
        GameObject temp_serverItem;
        UILabel lab_lastLoginServerName;
        UISprite sp_lastLoginServerName;
        UILabel lab_lastLoginServerKey;
        UILabel lab_state_full;
        UILabel lab_state_busy;
        UILabel lab_state_normal;
        UILabel lab_state_close;
        UIAnchor an_title;

        /// <summary>
        /// Decides which list UpdateServerData rebuilds when new data arrives; None and Normal both
        /// make it rerun the default tab choice.
        /// </summary>
        private FuncType _funcType = FuncType.None;

        public override string url { get { return "UI/ServerList/ServerListView.assetbundle"; } }

        public override ShowTweenType isShowTween { get { return ShowTweenType.NORMAL; } }

        public override bool isDestroy { get { return true; } }

        /// <summary>
        /// Reads and writes LoginView's Info, so choosing a server here directly changes the server
        /// the login view holds.
        /// </summary>
        private ServerInfo Info { get { return Singleton<LoginView>.Instance.Info; } set{ Singleton<LoginView>.Instance.Info = value;} }
        /// <summary>
        /// Caches every widget by its path in the prefab hierarchy, so a renamed or moved child in
        /// the asset makes the Find or GetComponent lookup fail here.
        /// </summary>
        private void InitVar()
        {
            fdi = FindChild("btn_close").GetComponent<Button>();
            an_title = this.FindInChild<UIAnchor>("title");
            lab_title = FindChild("title/lab_title").GetComponent<UILabel>();
            btn_myRole = FindChild("go_funcBtns/btn_myRole").GetComponent<Button>();
            lab_myRoleKey = btn_myRole.transform.Find("lab_myRoleKey").GetComponent<UILabel>();
            btn_recommendServer = FindChild("go_funcBtns/btn_recommendServer").GetComponent<Button>();
            lab_recommendSKey = btn_recommendServer.transform.Find("lab_recommendSKey").GetComponent<UILabel>();
            sv_func = FindChild("go_funcBtns/list_func/sv_func").GetComponent<UIScrollView>();
            grid_func = sv_func.transform.Find("grid_func").GetComponent<UIGrid>();
            temp_funcBtn = FindChild("go_funcBtns/list_func/temp_funcItem").gameObject;
            sv_serverItem = FindChild("list_SL/sv_SL").GetComponent<UIScrollView>();
            grid_serverItem = sv_serverItem.transform.Find("grid_SL").GetComponent<UIGrid>();
            temp_serverItem = FindChild("list_SL/temp_SL").gameObject;
            go_markRoot = FindChild("go_markRoot").gameObject;
            go_funcMark = go_markRoot.transform.Find("go_funcMark").gameObject;
            go_serverItemMark = go_markRoot.transform.Find("go_serverItemMark").gameObject;

            lab_lastLoginServerName = FindChild("go_lastSInfo/lab_lastLoginSName").GetComponent<UILabel>();
            sp_lastLoginServerName = FindChild("go_lastSInfo/sp_lastLoginSState").GetComponent<UISprite>();
            lab_lastLoginServerKey = FindChild("go_lastSInfo/lab_lastLoginKey").GetComponent<UILabel>();

            var temp_tf = FindChild("go_stateInfo").transform;
            lab_state_full = temp_tf.Find("lab_state_full").GetComponent<UILabel>();
            lab_state_busy = temp_tf.Find("lab_state_busy").GetComponent<UILabel>();
            lab_state_normal = temp_tf.Find("lab_state_normal").GetComponent<UILabel>();
            lab_state_close = temp_tf.Find("lab_state_close").GetComponent<UILabel>();
            LocalLanguageDispose();
        }
        /// <summary>
        /// Sets the fixed label texts; each starts with an NGUI colour tag in square brackets,
        /// which NGUI renders as a text colour rather than as visible characters.
        /// </summary>
        private void LocalLanguageDispose()
        {
            lab_title.text = "[e3d6b9]选择服务器";
            lab_myRoleKey.text = "[62432b]我的角色";
            lab_recommendSKey.text = "[62432b]推荐";
            lab_lastLoginServerKey.text = "[62432b]上次登录";
            lab_state_full.text = "[62432b]爆满";
            lab_state_busy.text = "[62432b]繁忙";
            lab_state_normal.text = "[62432b]流畅";
            lab_state_close.text = "[62432b]维护";
        }

        /// <summary>
        /// InitVar must run before the two listeners are set, because it fills btn_myRole and
        /// btn_recommendServer.
        /// </summary>
        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = delegate(GameObject obj)
            {
                CloseView();
            };
            InitVar();
            UIEventListener.Get(btn_myRole.gameObject).onClick = OnMyRoleBtnClick;
            UIEventListener.Get(btn_recommendServer.gameObject).onClick = OnRecommendServerBtnClick;
        }

        /// <summary>
        /// Paired with CancelUpdateHandler: the same method is added and removed, so each open gets
        /// exactly one subscription to dataUpdated.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<SelectServerMode>.Instance.dataUpdated += UpdateServerData;
        }
        /// <summary>
        /// an_title is turned on only after the open tween, so the anchor does not position the
        /// title while the window is still animating.
        /// </summary>
        protected override void OpenTweenFinished()
        {
            base.OpenTweenFinished();
            an_title.enabled = true;
        }
        public override void CancelUpdateHandler()
        {
            Singleton<SelectServerMode>.Instance.dataUpdated -= UpdateServerData;
        }
        /// <summary>
        /// The tabs are drawn before the default choice, because SetDefaultSelectFunc may click the
        /// first child of grid_func.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            ShowServerAreaList();
            ShowLastLoginServerInfo();
            if (Singleton<SelectServerMode>.Instance.serverList != null)
            {
                SetDefaultSelectFunc();
                // SetDefaultSelectFunc has just set _funcType, and clearing it here makes the next
                // data update fall to the default branch and pick the tab again with fresh data.
                _funcType = FuncType.None;
            }
            //请求接口
            Singleton<SelectServerControl>.Instance.RequestLoginedServerList();
        }
        /// <summary>
        /// Clearing _funcType and moving the marker back under go_markRoot leaves no tab recorded
        /// or marked when the window closes.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            _funcType = FuncType.None;
            base.HandleBeforeCloseView();
            UtilsHelper.AddChild(go_markRoot.transform, go_funcMark.transform, false);
        }
        /// <summary>
        /// Handles every dataUpdated event. Only a server-list update from LoginMode or code 1 from
        /// SelectServerMode redraws tabs and header, but the switch below runs for every event.
        /// </summary>
        private void UpdateServerData(object send, int code)
        {
            if ((send == Singleton<LoginMode>.Instance && code == Singleton<LoginMode>.Instance.UPDATE_SERVER) || (send == Singleton<SelectServerMode>.Instance && code == 1))
            {
                ShowServerAreaList();
                ShowLastLoginServerInfo();
                if (Singleton<SelectServerMode>.Instance.serverList != null)
                {
                    SetDefaultSelectFunc();
                }
            }
            //刷新服务器项目列表
            switch (_funcType)
            {
                // MyRole is refreshed here because OnMyRoleBtnClick only sends a request and
                // relies on this handler to draw the reply.
                case FuncType.MyRole:
                    ShowServerItemList(_funcType, Singleton<SelectServerMode>.Instance.GetMyRoleServerList());
                    break;
                case FuncType.Recommend:
                    ShowServerItemList(_funcType, Singleton<SelectServerMode>.Instance.GetRecommendServerList());
                    break;
                case FuncType.Normal:
                // An area tab is not kept across updates: Normal falls through to default, so any
                // event replaces it with the default choice.
                default:
                    SetDefaultSelectFunc();
                    break;
            }
        }

        //我的角色
        private void OnMyRoleBtnClick(GameObject go)
        {
            // Parents the marker to the clicked button at scale one and half the widget's height
            // below its pivot; for a 60-pixel-high button that is 30 units down.
            UtilsHelper.AddChild(go.transform, go_funcMark.transform,
                localScale: Vector3.one, localPos: (Vector3.down * go.GetComponent<UIWidget>().height * 0.5f));
            // Deactivating then activating the marker makes Unity run its OnDisable and OnEnable
            // again, even when it was already active.
            go_funcMark.SetActive(false);
            go_funcMark.SetActive(true);
            _funcType = FuncType.MyRole;
            // The list is not drawn here; it appears when the request's reply fires dataUpdated
            // and UpdateServerData sees _funcType MyRole.
            Singleton<SelectServerControl>.Instance.RequestLoginedServerList();
        }
        //推荐服务器
        private void OnRecommendServerBtnClick(GameObject go)
        {
            UtilsHelper.AddChild(go.transform, go_funcMark.transform,
                localScale: Vector3.one, localPos: (Vector3.down * go.GetComponent<UIWidget>().height * 0.5f));
            go_funcMark.SetActive(false);
            go_funcMark.SetActive(true);
            _funcType = FuncType.Recommend;
            // Unlike My Role, the recommended list is drawn at once from data SelectServerMode
            // already holds.
            ShowServerItemList(_funcType, Singleton<SelectServerMode>.Instance.GetRecommendServerList());
        }
        //点击服务器分类
        private void OnServerFuncBtnClick(GameObject go)
        {
            UtilsHelper.AddChild(go.transform, go_funcMark.transform,
                localScale: Vector3.one, localPos: (Vector3.down * go.GetComponent<UIWidget>().height * 0.5f));
            go_funcMark.SetActive(false);
            go_funcMark.SetActive(true);
            _funcType = FuncType.Normal;
            // The tab's name carries its area id and tab index, set as areaId_index in
            // ShowServerAreaList; a name of 3_1 gives areaId 3 and grpId 1, and a name without an
            // underscore or with non-numeric parts throws here.
            var temp_s = go.name.Split('_');
            int areaId = int.Parse(temp_s[0]);
            int grpId = int.Parse(temp_s[1]);
            ExtendUtils._Reset_(sv_serverItem);
            ShowServerItemList(_funcType, Singleton<SelectServerMode>.Instance.GetAreaServerList(areaId, grpId));
        }
        //服务器选择按钮
        private void OnServerItemBtnClick(GameObject go)
        {
            // The entry's name is the server id written in ShowServerItemList.
            int id = int.Parse(go.name);
            var temp_serverInfo = Singleton<SelectServerMode>.Instance.GetServerInfoByServerId(id);
            // An unknown id leaves the window open and Info unchanged.
            if (temp_serverInfo == null)
            {
                return;
            }
            Info = temp_serverInfo;
            // LoginView is told to redraw its current server only when it is open.
            if (Singleton<LoginView>.Instance.IsOpened) 
            {
                Singleton<LoginView>.Instance.SetCurrentServerInfo();
            }
            CloseView();
        }

        private void ShowDefaultInfo()
        {
            ShowLastLoginServerInfo();
            ShowServerAreaList();
            ShowLastServerInfo();
            //放在服务器列表显示刷新之后
            SetDefaultSelectFunc();
        }
        /// <summary>
        /// Priority: my-role servers if any, then recommended, then the first area tab, and finally
        /// the recommended button even though its list is empty. It works by calling the click
        /// handlers, so it also moves the marker and sets _funcType.
        /// </summary>
        private void SetDefaultSelectFunc()
        {
            //默认显示顺序
            //我的角色-》推荐-》列表第一组-》否则推荐
            var temp_l = Singleton<SelectServerMode>.Instance.GetMyRoleServerList();
            if (temp_l == null || temp_l.Count == 0)
            {
                temp_l = Singleton<SelectServerMode>.Instance.GetRecommendServerList();
                if (temp_l == null || temp_l.Count == 0)
                {
                    // Child 0 may be an area tab that ShowServerAreaList has deactivated, because
                    // hidden children stay in grid_func.
                    if (grid_func.transform.childCount > 0)
                    {
                        GameObject temp_go = grid_func.transform.GetChild(0).gameObject;
                        OnServerFuncBtnClick(temp_go);
                    }
                    else
                    {
                        OnRecommendServerBtnClick(btn_recommendServer.gameObject);
                    }
                }
                else
                {
                    OnRecommendServerBtnClick(btn_recommendServer.gameObject);
                }
            }
            else
            {
                OnMyRoleBtnClick(btn_myRole.gameObject);
            }
        }
        /// <summary>
        /// Without a last-login server the name and status sprite are blanked rather than left
        /// showing old values.
        /// </summary>
        private void ShowLastLoginServerInfo()
        {
            var temp_info = Singleton<SelectServerMode>.Instance.GetLastLoginServer();
            if(temp_info!=null)
            {
                lab_lastLoginServerName.text = temp_info.Name;
                sp_lastLoginServerName.spriteName = temp_info.GetRunStateSpName();
            }
            else
            {
                lab_lastLoginServerName.text = string.Empty;
                sp_lastLoginServerName.spriteName = string.Empty;
            }
        }
        /// <summary>
        /// Builds one tab per block of 50 servers in each area, reusing grid children in order
        /// across all areas, then hides the unused ones.
        /// </summary>
        private void ShowServerAreaList()
        {
            var count = 0;
            var locaIds = ServerListInfo.GetAreaList();
            if (locaIds != null)
            {
                foreach (var areaId in locaIds)
                {
                    var tmlist = Singleton<SelectServerMode>.Instance.GetAreaServerList(areaId);
                    if (tmlist != null)
                    {
                        // Number of tabs for the area: 120 servers gives CeilToInt(2.4) = 3 tabs,
                        // named areaId_0 to areaId_2; an empty list gives 0 tabs.
                        int tabLen = Mathf.CeilToInt(tmlist.Count / 50f);
                        for (int i = 0; i < tabLen; i++)
                        {
                            // Tabs beyond MaxNumInArea for the area are not built; an error is
                            // logged for each one instead.
                            if (i < ServerListInfo.MaxNumInArea(areaId))
                            {
                                Transform temp_t;
                                // count runs across all areas, so area tabs fill grid children 0,
                                // 1, 2… in the order GetAreaList returns.
                                if (count < grid_func.transform.childCount)
                                {
                                    temp_t = grid_func.transform.GetChild(count);
                                    temp_t.gameObject.SetActive_EX(true);
                                }
                                else
                                {
                                    GameObject temp_go = GameObject.Instantiate(temp_funcBtn);
                                    temp_t = temp_go.transform;
                                    UtilsHelper.AddChild(grid_func.transform, temp_t);
                                    // The click handler is set only on new clones; reused children
                                    // keep the one set when they were created.
                                    temp_go.GetComponent<Button>().onClick = OnServerFuncBtnClick;
                                }
                                count++;
                                temp_t.name = areaId + "_" + i;
                                temp_t.Find("lab_key").GetComponent<UILabel>().text = ("[62432b]" + ServerListInfo.GetTabName(areaId, i));
                            }
                            else
                            {
                                Log.error(this, "渠道内服务器组数量不足");
                            }
                        }
                    }
                }
            }
            // Hides surplus children from the end: with 5 children and count 3, children 4 and 3
            // are deactivated.
            var temp_count = grid_func.transform.childCount;
            if (count < temp_count)
            {
                while (count < temp_count)
                {
                    grid_func.transform.GetChild(--temp_count).gameObject.SetActive_EX(false);
                }
            }
            grid_func.Reposition();
        }
        private void ShowLastServerInfo()
        {
        }
        /// <summary>
        /// Fills grid_serverItem with one entry per non-null server, reusing children, and shows a
        /// role panel for MyRole or a normal panel for any other type.
        /// </summary>
        private void ShowServerItemList(FuncType type, List<ServerInfo> list)
        {
            int count = 0;
            try
            {
                if (list != null)
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        // Null entries are skipped without using a slot, so the entries stay
                        // contiguous.
                        if(list[i]==null)
                        {
                            continue;
                        }
                        Transform temp_t;
                        // Reused entries keep the click handler they were given when cloned.
                        if (count < grid_serverItem.transform.childCount)
                        {
                            temp_t = grid_serverItem.transform.GetChild(count);
                            temp_t.gameObject.SetActive_EX(true);
                        }
                        else
                        {
                            GameObject temp_go = GameObject.Instantiate(temp_serverItem);
                            temp_t = temp_go.transform;
                            UtilsHelper.AddChild(grid_serverItem.transform, temp_t);
                            temp_go.GetComponent<Button>().onClick = OnServerItemBtnClick;
                        }
                        count++;
                        //按钮事件参数带上服务器id
                        temp_t.name = list[i].Id.ToString();
                        temp_t.Find("sp_flag").GetComponent<UISprite>().spriteName = list[i].GetServerOtherStateSpName();
                        var temp_roleInfo = temp_t.Find("role").gameObject;
                        var temp_normalInfo = temp_t.Find("normal").gameObject;
                        // Both panels are hidden first, because a reused entry may still show the
                        // panel from an earlier type.
                        temp_roleInfo.SetActive_EX(false);
                        temp_normalInfo.SetActive_EX(false);
                        var temp_roleInfoVo = Singleton<SelectServerMode>.Instance.GetServerRoleInfo(list[i].Id);
                        switch (type)
                        {
                            case FuncType.MyRole:
                                temp_roleInfo.SetActive(true);
                                // Closed servers get their state description in brackets after the
                                // name; other states show the name alone.
                                temp_roleInfo.transform.Find("lab_serverName").GetComponent<UILabel>().text = (list[i].Name + (list[i].State == ServerInfo.SERVER_STATE_CLOSE ? ("(" + list[i].StateDesc + ")") : string.Empty));
                                temp_roleInfo.transform.Find("sp_state").GetComponent<UISprite>().spriteName = list[i].GetRunStateSpName();
                                var temp_role = temp_roleInfo.transform.Find("go_role").gameObject;
                                // The role block appears only when SelectServerMode has role info
                                // for this server id.
                                if(temp_roleInfoVo!=null)
                                {
                                    temp_role.SetActive_EX(true);
                                    temp_role.transform.Find("lab_roleName").GetComponent<UILabel>().text = temp_roleInfoVo.name;
                                    temp_role.transform.Find("lab_lv").GetComponent<UILabel>().text = string.Format("Lv.{0}", temp_roleInfoVo.lvl);
                                    temp_role.transform.Find("sp_head").GetComponent<UISprite>().SetHeadIcon(temp_roleInfoVo.custom_icon, (byte)temp_roleInfoVo.job, (byte)temp_roleInfoVo.sex, (byte)temp_roleInfoVo.turn_lvl);
                                }
                                else
                                {
                                    temp_role.SetActive_EX(false);
                                }
                                break;
                            // Recommend, Normal and None use the normal panel, which shows level
                            // and head icon but no role name.
                            default:
                                temp_normalInfo.SetActive(true);
                                temp_normalInfo.transform.Find("lab_serverName").GetComponent<UILabel>().text = (list[i].Name + (list[i].State == ServerInfo.SERVER_STATE_CLOSE ? ("(" + list[i].StateDesc + ")") : string.Empty));
                                temp_normalInfo.transform.Find("sp_state").GetComponent<UISprite>().spriteName = list[i].GetRunStateSpName();
                                var temp_normal = temp_normalInfo.transform.Find("go_role").gameObject;
                                if (temp_roleInfoVo != null)
                                {
                                    temp_normal.SetActive_EX(true);
                                    temp_normal.transform.Find("lab_lv").GetComponent<UILabel>().text = string.Format("Lv.{0}", temp_roleInfoVo.lvl);
                                    temp_normal.transform.Find("sp_head").GetComponent<UISprite>().SetHeadIcon(temp_roleInfoVo.custom_icon, (byte)temp_roleInfoVo.job, (byte)temp_roleInfoVo.sex, (byte)temp_roleInfoVo.turn_lvl);
                                }
                                else
                                {
                                    temp_normal.SetActive_EX(false);
                                }
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception stops the loop, but the entries built before it stay visible,
                // because count already includes them.
                Log.error(this, (ex.Message + "\n" + ex.StackTrace));
            }
            finally
            {
                // The finally block always runs, so leftover entries are hidden and the grid
                // repositioned even when the list is null or an exception occurred.
                var temp_count = grid_serverItem.transform.childCount;
                if (count < temp_count)
                {
                    while (count < temp_count)
                    {
                        grid_serverItem.transform.GetChild(--temp_count).gameObject.SetActive_EX(false);
                    }
                }
                grid_serverItem.Reposition();
            }
        }
        #region   登陆服选择
        private UIToggle chkLoginServer;
        private UILabel labLoginServer;
        private UIGrid serverGrid;
        private GameObject lastSVObj;
        private GameObject defaultSVObj;
        private GameObject newSVObj;
        private GameObject tabModel;
        private List<GameObject> severList = new List<GameObject>();
        private UIGrid grid;
        GameObject[] loginServerList = new GameObject[10];

        private int curAreaId;

        #endregion
    }

}
