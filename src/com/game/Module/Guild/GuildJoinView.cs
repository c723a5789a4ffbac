/*
 * Lists other guilds for a player to browse, search by numeric id and apply to join. Opening the
 * view asks GuildMode for page 1 of the list. GuildMode then raises dataUpdated codes, and each
 * subscribed handler checks for its own code before it merges a page, switches to search results
 * or starts the one-key-apply countdown. Every path ends in UpdateOtherGuildList, which fills a
 * reusable pool of GuildItem rows and calls SetButtonState to match the detail panel and buttons
 * to the selected guild. The selection, the held pages and the searching flag are shared by all
 * these methods, so handlers set them before redrawing.
 */
using com.game;
using com.game.cmd;
using com.game.data;
using com.game.Public.LocalVar;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Waiting;
using Proto;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using com.game.manager;
using PCustomDataType;
using Com.Game.Module.Chat;

namespace Com.Game.Module.Guild
{
    public class GuildJoinView : BaseView<GuildJoinView>
    {
        public Button btnClose;
        Button btnOpenCreate;
        Button btnOnekeyApply;
        Button btnContactOwner;
        Button btnApplyEnter;
        UIGrid guildListGrid;
        UIScrollView guildListScrollView;
        /// <summary>
        /// Row pool. Index 0 wraps the template row found in the grid, later entries are its
        /// clones, and the pool only grows.
        /// </summary>
        List<GuildItem> guildItemList;
        GameObject guildItemObj;
        GameObject guildListNoneObj;
        UIInput inpGuildId;
        Button btnFind;
        /// <summary>
        /// True while rows show GuildMode.FindGuildList instead of the held pages. It also hides
        /// the load-more row and keeps one-key apply disabled.
        /// </summary>
        bool bSearching;
        UILabel labMenxun;
        GameObject addMore;
        UISprite sp_flag;
        /// <summary>
        /// Held pages, null until the first list response. page is the last merged page, and it is
        /// compared with sum to decide whether the load-more row shows.
        /// </summary>
        GuildOtherListMsg_31_8 guildListData;
        UIToggle tog_showMax;
        /// <summary>
        /// Guild shown in the detail panel. It is cleared on open and on search results, and
        /// refilled from the first row whenever the list is redrawn non-empty.
        /// </summary>
        PGuildBase selectItem;
        GameObject none;
        UILabel presidentname;
        GameObject go_markRoot;
        GameObject go_itemMark;

        /// <summary>
        /// Countdown state for one-key apply: delayBegin marks it running, delayTimer holds the
        /// real time of the last tick, and delayNum counts the ticks so far.
        /// </summary>
        bool delayBegin = false;
        float delayTimer;
        int delayNum;

        public GuildJoinView() { }
        public override string url { get { return "UI/Guild/GuildJoinView.assetbundle"; } }
        public override com.game.module.test.ViewLayer layerType
        {
            get
            {
                return com.game.module.test.ViewLayer.MiddleLayer;
            }
        }
        public override int panelID { get { return PanelConst.GuildJoinView; } }
        public override bool IsHideMainView
        {
            get
            {
                return true;
            }
        }
        public override bool isDestroy { get { return true;} }
        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }
        public override ShowTweenType isShowTween
        {
            get
            {
                return ShowTweenType.NORMAL;
            }
        }

        protected override void Init()
        {
            guildListData = null;
            selectItem = null;

            btnClose = FindInChild<Button>("btn_close");
            // Gives the "create" child to GuildCrateView as its game object, so that view lives
            // inside this one and is closed with it in HandleBeforeCloseView.
            Singleton<GuildCrateView>.Instance.gameObject = FindChild("create");
            btnOpenCreate = FindInChild<Button>("btn_create");
            btnOnekeyApply = FindInChild<Button>("btn_onekey_apply");
            btnContactOwner = FindInChild<Button>("btn_contact_owner");
            btnApplyEnter = FindInChild<Button>("btn_apply");
            guildListGrid = FindInChild<UIGrid>("guildlist/ScrolView/grid");
            guildListScrollView = FindInChild<UIScrollView>("guildlist/ScrolView");
            guildItemList = new List<GuildItem>();
            // The grid's "item" child is both the first row and the template cloned for extra
            // rows, so it is wrapped and pooled before any data arrives.
            guildItemObj = guildListGrid.transform.Find("item").gameObject;
            GuildItem fdi = new GuildItem();
            fdi.Init(guildItemObj);
            guildItemList.Add(fdi);
            guildListNoneObj = FindChild("guildlist/none");
            guildListNoneObj.SetActive(false);
            guildItemObj.SetActive(true);
            inpGuildId = FindInChild<UIInput>("search/inp_zongpaimingcheng");
            inpGuildId.onChange.Add(new EventDelegate(OnInputValueChanaged));
            btnFind = FindInChild<Button>("search/btn_ss");
            sp_flag = FindInChild<UISprite>("flag");
            labMenxun = FindInChild<UILabel>("menxun/content");
            none = FindChild("menxun/none");
            addMore = FindChild("guildlist/ScrolView/grid/z");
            addMore.GetComponent<UIWidgetContainer>().onClick = AddMoreOnClick;
            tog_showMax = FindInChild<UIToggle>("tog");
            // Flipping the toggle redraws from the data already held, without a new request.
            tog_showMax.onStateChange = (o) => UpdateOtherGuildList();



            btnClose.onClick = CloseOnClick;
            btnOpenCreate.onClick = OpenCreateClick;
            btnOnekeyApply.onClick = OnekeyApplyClick;
            btnContactOwner.onClick = ContactOwnerOnClick;
            btnApplyEnter.onClick = ApplyEnterOnClick;
            btnFind.onClick = FindOnClick;


            go_markRoot = FindChild("go_markRoot");
            go_itemMark = NGUITools.FindChild(go_markRoot, "go_itemMark");

            presidentname = FindInChild<UILabel>("name_bg/presidentname");
        }

        /// <summary>
        /// Clearing the search box while search results are shown drops back to the held pages.
        /// Typing an id does nothing until FindOnClick.
        /// </summary>
        void OnInputValueChanaged()
        {
            if (string.IsNullOrEmpty(inpGuildId.value) && bSearching)
            {
                bSearching = false;
                UpdateOtherGuildList();
            }
        }

        void CloseOnClick(GameObject go)
        {
            CloseView();
        }

        void AddMoreOnClick(GameObject go)
        {
            RequestMore();
        }

        void OpenCreateClick(GameObject go)
        {
            Singleton<GuildCrateView>.Instance.OpenView();
        }

        /// <summary>
        /// Asks for page 1 when nothing is held, otherwise for the page after the last merged one;
        /// for example, after page 3 is merged it asks for page 4. The waiting overlay stays up
        /// while the response is pending.
        /// </summary>
        public void RequestMore()
        {
            Singleton<GuildMode>.Instance.GetOtherGuildInfo((ushort)(guildListData == null ? 1 : (guildListData.page + 1)), false);
            Singleton<WaitingView>.Instance.OpenView(true);
        }

        void OnekeyApplyClick(GameObject go)
        {
            // The one-key request is sent with an empty id list. The countdown does not start
            // here; it starts only when UPDATE_ONEKEY_APPLY comes back through dataUpdated.
            List<uint> guildIds = new List<uint>();
            Singleton<WaitingView>.Instance.DelayOpenView(new Button[] { btnOnekeyApply });
            Singleton<GuildMode>.Instance.OnekeyApply(guildIds);
        }

        void ApplyEnterOnClick(GameObject go)
        {
            // With no selection the click does nothing. If the guild is already flagged isApply, a
            // notice is shown and GuildApplySucc is called instead of sending JoinGuild again.
            if (selectItem != null)
            {
                if (selectItem.isApply)
                {
                    MessageManager.Show("已申请");
                    Singleton<GuildMode>.Instance.GuildApplySucc(selectItem.id);
                    return;

                }
                Singleton<GuildMode>.Instance.JoinGuild(selectItem.id);
            }
        }

        public override void OpenView()
        {
            base.OpenView();

            // Only on the first open ever, as recorded in the local flag, is NeedReCheckTips set
            // in GuildMode.
            if (LocalVarManager.GetBool("Guild_View_Has_Open") == false)
            {
                LocalVarManager.SetBool("Guild_View_Has_Open", true);
                Singleton<GuildMode>.Instance.NeedReCheckTips = true;
            }
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();

            // Selection is cleared before the request so the first row of the response becomes
            // selected. The one-key button is reset, which abandons any countdown still running.
            selectItem = null;
            RequestMore();
            ResetOneKeyApplyBtn();
        }

        protected override void HandleBeforeCloseView()
        {
            UtilsHelper.AddChild(go_markRoot.transform, go_itemMark.transform, false);
            Singleton<GuildCrateView>.Instance.CloseView();
        }

        public override void RegisterUpdateHandler()
        {
            // All handlers share GuildMode's dataUpdated event and each ignores codes other than
            // its own. CancelUpdateHandler must remove exactly this set, or the handlers keep
            // firing on a closed view.
            GuildMode mode = Singleton<GuildMode>.Instance;
           
            mode.dataUpdated += UpdateOtherGuildListHandle;
            mode.dataUpdated += UpdateGuildIdChangedHandle;
            mode.dataUpdated += UpdateFindGuildHandle;
            mode.dataUpdated += UpdateOnekeyApplyHandle;
            mode.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            GuildMode mode = Singleton<GuildMode>.Instance;
            mode.dataUpdated -= UpdateOtherGuildListHandle;
            mode.dataUpdated -= UpdateGuildIdChangedHandle;
            mode.dataUpdated -= UpdateFindGuildHandle;
            mode.dataUpdated -= UpdateOnekeyApplyHandle;
            mode.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            base.DataUpdated(sender, code);
            if (sender == Singleton<GuildMode>.Instance)
            {
                // Codes 255 and 254 both just redraw from held data.
                if (code == 255)
                {
                    UpdateOtherGuildList();
                }
                else if (code == 254)
                {
                    UpdateOtherGuildList();
                }
            }
        }

        void UpdateOnekeyApplyHandle(object sender, int type)
        {
            // A successful one-key apply redraws the list and starts the countdown. The button is
            // disabled and its label shows the seconds left, starting at OneKeyApplyCD.
            if (Singleton<GuildMode>.Instance.UPDATE_ONEKEY_APPLY == type)
            {
                UpdateOtherGuildList();
                delayBegin = true;
                delayTimer = Time.realtimeSinceStartup;
                btnOnekeyApply.isEnabled = false;
                delayNum = 0;
                ShowOneKeyApplyLabel();
                btnOnekeyApply.label.color = Color.white;
            }
        }
        public override void Update()
        {
            base.Update();
            // Ticks at most once per frame, and only after a full second of real time since the
            // last tick, so Time.timeScale does not affect it. For example, with OneKeyApplyCD 5
            // the label reads 5, 4, 3, 2, 1; on the fifth tick delayNum equals 5 and the button is
            // reset.
            if (delayBegin && Time.realtimeSinceStartup - delayTimer >= 1.0f)
            {
                delayTimer = Time.realtimeSinceStartup;
                delayNum++;
                ShowOneKeyApplyLabel();
                if (Singleton<GuildMode>.Instance.OneKeyApplyCD == delayNum)
                {
                    delayBegin = false;
                    ResetOneKeyApplyBtn();
                }
            }
        }
        void ShowOneKeyApplyLabel()
        {
            // Seconds left are OneKeyApplyCD minus delayNum.
            btnOnekeyApply.label.text = string.Format("一键申请({0})", Singleton<GuildMode>.Instance.OneKeyApplyCD - delayNum);
        }
        void ResetOneKeyApplyBtn()
        {
            delayBegin = false;
            delayNum = 0;
            btnOnekeyApply.isEnabled = true;
            btnOnekeyApply.label.text = "一键申请";
        }

        void UpdateGuildIdChangedHandle(object sender, int type)
        {
            if (Singleton<GuildMode>.Instance.UPDATE_GUILD_ID_CHANGED == type)
            {
                // Once the player belongs to a guild (guildId above 0), this view closes and
                // GuildView opens on its info tab.
                if (MeVo.instance.guildId > 0)
                {
                    CloseView();
                    Singleton<GuildView>.Instance.OpenView(GuildView.ToggleIndex.IndexInfo);
                }
            }
        }

        void UpdateFindGuildHandle(object sender, int type)
        {
            GuildMode mode = Singleton<GuildMode>.Instance;
            if (mode.UPDATE_FIND_GUILD == type)
            {
                // Search results replace the list. The selection is cleared so the first found
                // guild gets selected, and the object is set active before the redraw.
                bSearching = true;
                selectItem = null;
                gameObject.SetActive(true);
                UpdateOtherGuildList();
            }
        }

        void UpdateOtherGuildListHandle(object sender, int type)
        {
            if (Singleton<GuildMode>.Instance.UPDATE_OTHERGUILD_LIST == type) {

                // The first response is taken as the held list. After that, only a response whose
                // page is exactly one past the held page is merged; for example, held page 2
                // accepts page 3 and appends its guilds, while a repeated page 2 or a jump to page
                // 5 is dropped with no redraw. A merged response also leaves search mode.
                GuildOtherListMsg_31_8 OtherGuildList = Singleton<GuildMode>.Instance.GuildOtherList;
                if (guildListData == null)
                {
                    guildListData = OtherGuildList;
                }
                else
                {
                    if (guildListData.page+1 != OtherGuildList.page)
                    {
                        return;
                    }
                    guildListData.page = OtherGuildList.page;
                    guildListData.sum = OtherGuildList.sum;
                    guildListData.list.AddRange(OtherGuildList.list);
                }

                bSearching = false;
                UpdateOtherGuildList();
            }
        }

        void UpdateOtherGuildList()
        {
            List<PGuildBase> guildList;
            // The source is either the search results or the held pages. With no pages held yet
            // there is nothing to draw.
            if (bSearching) {
                guildList = Singleton<GuildMode>.Instance.FindGuildList;               
            }else
            {
                if (guildListData == null)
                {
                    return;
                }
                guildList = guildListData.list;
            }
            // With the toggle off, only guilds whose memberNum is below maxMemberNum are kept, so
            // there can be fewer rows than held guilds.
            if (!tog_showMax.value)
            {
                guildList = guildList.FindAll(o => o.memberNum < o.maxMemberNum);
            }
            if (guildList == null)
            {
                return;
            }
            int itemLen = guildItemList.Count;
            int dataLen = guildList.Count;
            // Grows the pool to the data count by cloning the template under the same parent, with
            // a reset local transform and the NGUI layer. For example, a pool of 1 with 5 guilds
            // gives 4 clones; a later redraw with 3 guilds clones nothing.
            for (int i = 0; i < dataLen - itemLen; i++)
            {
                GameObject obj = GameObject.Instantiate(guildItemObj);
                obj.gameObject.name = guildItemObj.gameObject.name;
                obj.transform.parent = guildItemObj.transform.parent;
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localRotation = Quaternion.identity;
                obj.transform.localScale = Vector3.one;
                NGUITools.SetLayer(obj, LayerMask.NameToLayer("NGUI"));
                GuildItem guildItem = new GuildItem();
                guildItem.Init(obj);
                guildItemList.Add(guildItem);
            }

            for (int i = 0; i < guildItemList.Count; i++) {
                if (i < dataLen)
                {
                    // fdi and go are copied on each iteration so each row's callback selects its
                    // own guild; the shared loop index would already be past the end when a click
                    // happens. The click also passes the row and the selection mark to
                    // UtilsHelper.AddChild.
                    PGuildBase fdi = guildList[i];
                    GameObject go = guildItemList[i].guildGameObejct;
                    guildItemList[i].SetGuildInfo(guildList[i], i,() =>
                     {
                         SelectGuildItem(fdi);
                         UtilsHelper.AddChild(go.transform, go_itemMark.transform, true);
                     });
                }
                else {
                    // Rows beyond the data are hidden, not destroyed; for example, with 3 guilds
                    // and 5 rows, rows 3 and 4 are hidden.
                    guildItemList[i].guildGameObejct.SetActive(false);
                }
            }

            // An empty result shows the "none" placeholder and drops the selection. Otherwise an
            // existing selection is kept, and a missing one falls back to the first row's guild.
            if (dataLen == 0)
            {
                guildListNoneObj.SetActive(true);
                selectItem = null;
            }
            else
            {
                guildListNoneObj.SetActive(false);
                if (selectItem == null)
                {
                    selectItem = guildItemList[0].guildInfo;
                }
            }
            SetButtonState();
            // The grid is laid out again after rows have been shown or hidden.
            guildListGrid.Reposition();
        }

        void SetButtonState()
        {


            // Outline colours for the apply label: grey when disabled, brown when enabled.
            Color32 disableColor = new Color32(48, 48, 48,255);
            Color32 enableColor = new Color32(64, 45, 39, 255);

            // A player already in a guild can use neither one-key apply nor create. Otherwise,
            // one-key apply needs a selection, no search mode and no running countdown.
            if (MeVo.instance.guildId > 0)
            {
                btnOnekeyApply.isEnabled = false;     
                btnOpenCreate.isEnabled = false;
            }
            else
            {
                btnOnekeyApply.isEnabled = !bSearching && selectItem != null && !delayBegin;
                btnOpenCreate.isEnabled = true;
            }

            // The contact button appears only for a selected guild that someone else owns.
            btnContactOwner.SetActive(selectItem!=null&& selectItem.ownerId != MeVo.instance.Id);
            NGUITools.SetActive(sp_flag, selectItem != null);
            none.SetActive(false);
            if (selectItem != null )
            { 
                // Guild id 10000 gets special handling: the contact button is hidden and a
                // language-table text replaces its notice.
                if (selectItem.id == 10000)
                {
                    btnContactOwner.SetActive(false);
                    labMenxun.text = LanguageManager.GetWord("GuildInfoView_700");
                }
                else
                {
                    labMenxun.text = selectItem.notice;
                }


                // An empty notice shows the placeholder. The placeholder was hidden above, so it
                // reflects only the current selection.
                if (selectItem.notice.Length==0)
                {
                    none.SetActive(true);
                }

                // Each row is told the selected id.
                for (int i = 0; i < guildItemList.Count; i++)
                {
                    guildItemList[i].SetSelectItem(selectItem.id);
                }

                presidentname.text = "【族长】" + selectItem.ownerName;
                Singleton<GuildMode>.Instance.SetFlag(sp_flag, selectItem.icon);

                // The guild counts as full when memberNum equals max_member from the guild level
                // row looked up by lvl. A full guild cannot be joined, whatever its apply
                // cooldown.
                SysGuildLevelVo guildLevelVo = BaseDataMgr.instance.GetDataById<SysGuildLevelVo>(selectItem.lvl);
                bool isMax = selectItem.memberNum == guildLevelVo.max_member;

                if (isMax)
                {
                    btnApplyEnter.isEnabled = false;
                    btnApplyEnter.label.text = "已满";
                    btnApplyEnter.label.effectColor = disableColor;
                }
                else {

                    // While IsInApplyCD is true for this guild, the button is disabled and
                    // labelled as already applied. Otherwise it reads join, uses the enabled
                    // outline and shows its highlight if it has one.
                    bool appyCDEnd = Singleton<GuildMode>.Instance.IsInApplyCD(selectItem.id);
                    btnApplyEnter.isEnabled = !appyCDEnd;
                    btnApplyEnter.label.text = appyCDEnd ? "已申请" : "加入";
                    if (appyCDEnd)
                    {
                        btnApplyEnter.label.effectColor = disableColor;
                    }
                    else
                    {
                        btnApplyEnter.label.effectColor = enableColor;
                        if (btnApplyEnter.highLight != null)
                        {
                            btnApplyEnter.highLight.gameObject.SetActive_EX(true);
                        }
                    }
                }

                btnApplyEnter.label.color = Color.white;
            }
            else
            {
                // Without a selection the detail panel is blanked and join is disabled.
                labMenxun.text = string.Empty;
                none.SetActive(true);
                presidentname.text = "暂无";
                btnApplyEnter.isEnabled = false;
                btnApplyEnter.label.text = "加入";
                btnApplyEnter.label.effectColor = disableColor;

            }

            // The load-more row shows only outside search mode and while page is below sum; for
            // example, page 2 of 5 shows it and page 5 of 5 hides it.
            if (bSearching)
            {
                addMore.SetActive(false);
            }
            else {
                addMore.SetActive(guildListData.page < guildListData.sum);
            }


        }

        /// <summary>
        /// Only when a guild is selected does it close this view and GuildView, then request chat
        /// info for the owner.
        /// </summary>
        void ContactOwnerOnClick(GameObject go)
        {
            if (selectItem != null)
            {
                CloseView();
                Singleton<GuildView>.Instance.CloseView();
                Singleton<ChatMode>.Instance.requestChatRoleInfo(selectItem.ownerId, 1);
            }
        }

        /// <summary>
        /// Called by row clicks to select a guild and refresh the panel and buttons.
        /// </summary>
        public void SelectGuildItem(PGuildBase guildItem)
        {
            selectItem = guildItem;
            SetButtonState();
        }

        void FindOnClick(GameObject go)
        {         
            int id;
            // The input must parse as an int; otherwise a language-table message is shown and no
            // request goes out. The parsed value is cast to uint for the request.
            if (!int.TryParse(inpGuildId.value, out id))
            {
                MessageManager.Show(LanguageManager.GetWord("GuildView_1300"));
                return;
            }
            Singleton<GuildMode>.Instance.FindGuildByGuildId((uint)id);          
        }

        /////////////////附加接口/////////////////
        public void OpenViewById(uint id)
        {
            // Opens the view and immediately searches for the given id. When the result arrives,
            // UpdateFindGuildHandle switches to search mode.
            OpenView();
            Singleton<GuildMode>.Instance.FindGuildByGuildId(id);
        }
        
    }
}
